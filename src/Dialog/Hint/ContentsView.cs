/*
 * Shows or hides a panel through its CanvasGroup, either with a 0.3 second fade or instantly when
 * isAnimation is false; the CanvasGroup is fetched on first use and cached.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Dialog.Hint
{
    public class ContentsView : MonoBehaviour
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

        public void Hide(bool isAnimation = true)
        {
            // Raycast blocking is switched off at once, before the fade, so a panel that is fading
            // out no longer catches clicks meant for the one fading in.
            CanvasGroup.blocksRaycasts = false;

            if (isAnimation)
            {
                CanvasGroup.DOFade(0.0f, 0.3f);
            }
            else
            {
                CanvasGroup.alpha = 0.0f;
            }
        }

        public void Show(bool isAnimation = true)
        {
            CanvasGroup.blocksRaycasts = true;

            if (isAnimation)
            {
                CanvasGroup.DOFade(1.0f, 0.3f);
            }
            else
            {
                CanvasGroup.alpha = 1;
            }
        }
    }
}
