/*
 * Shows or hides a clock hand through its CanvasGroup alpha. It fades over 0.3 s by default, or
 * sets the alpha at once when animation is off.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Panels.RedClock
{
    public class HandView : MonoBehaviour
    {
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Resolved lazily, so Show and Hide work even when another component calls them from its
        /// own Start before this object has run anything.
        /// </summary>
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

        public void Show(bool isAnimation = true)
        {
            if (isAnimation)
            {
                CanvasGroup.DOFade(1, 0.3f);
            }
            else
            {
                CanvasGroup.alpha = 1;
            }
        }

        public void Hide(bool isAnimation = true)
        {
            if (isAnimation)
            {
                CanvasGroup.DOFade(0, 0.3f);
            }
            else
            {
                CanvasGroup.alpha = 0;
            }
        }
    }
}
