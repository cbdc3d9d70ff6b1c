/*
 * Draws one stand slot: None hides it through the CanvasGroup, and any other item makes it visible
 * with that item's sprite from the table.
 */
using Dorvimex.Game.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.WoodBallStand
{
    public class SmallWoodBallStandView : MonoBehaviour
    {
        [SerializeField] private SmallBallSpriteTable _smallBallSpriteTable;
        
        /// <summary>
        /// Image and CanvasGroup are fetched on first use and cached.
        /// </summary>
        private Image _image;
        private Image Image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                return _image;
            }
        }

        private CanvasGroup _canvasGroup;
        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }

        public void ChangeImage(ItemType item)
        {
            if (item == ItemType.None)
            {
                // The previous sprite stays assigned and is only hidden.
                CanvasGroup.alpha = 0;
                return;
            }
            
            CanvasGroup.alpha = 1;
            // An item missing from the table throws KeyNotFoundException after the slot has
            // already been made visible.
            Image.sprite = _smallBallSpriteTable.list[item];
        }
    }
}
