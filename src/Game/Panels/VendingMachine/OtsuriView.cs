/*
 * Keeps gold and silver sprites and lazily cached Image and CanvasGroup components for a coin
 * display; Show receives the coin's ItemType.
 */
using Dorvimex.Game.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class OtsuriView : MonoBehaviour
    {
        [SerializeField] private Sprite _goldSprite;
        [SerializeField] private Sprite _silverSprite;
        private Image _image;
        private CanvasGroup _canvasGroup;

        private Image Image
        {
            get
            {
                // Fetched on first access and reused afterwards, so the component must sit on this
                // same object.
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                return _image;
            }
        }
        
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

        public void Show(ItemType coin)
        {
            
        }
    }
}
