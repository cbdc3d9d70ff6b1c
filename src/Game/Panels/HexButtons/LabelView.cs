/*
 * Makes the label visible at once by setting its CanvasGroup alpha to 1, with no fade; the
 * CanvasGroup is fetched on first use and cached.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Panels.HexButtons
{
    public class LabelView : MonoBehaviour
    {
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

        public void ShowOpenLabel()
        {
            CanvasGroup.alpha = 1;
        }
    }
}
