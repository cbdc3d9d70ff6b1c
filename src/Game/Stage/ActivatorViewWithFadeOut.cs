/*
 * Hides a CanvasGroup when activated and shows it when inactivated, the reverse of a fade-in view.
 * Alpha fades over _duration, or is set at once when not animated. Interaction and raycast
 * blocking switch off on Activate and back on on Inactivate, before any fade completes.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(CanvasGroup))]
    public class ActivatorViewWithFadeOut : MonoBehaviour, IActivateView
    {
        [SerializeField] private float _duration = 0.3f;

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

        public void Activate(bool isAnimation = true)
        {
            // Input is cut immediately, so clicks stop during the fade-out.
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;

            if (isAnimation)
            {
                CanvasGroup.DOFade(0, _duration);
            }
            else
            {
                CanvasGroup.alpha = 0;
            }
        }

        public void Inactivate(bool isAnimation = true)
        {
            CanvasGroup.interactable = true;
            CanvasGroup.blocksRaycasts = true;

            if (isAnimation)
            {
                CanvasGroup.DOFade(1, _duration);
            }
            else
            {
                CanvasGroup.alpha = 1;
            }
        }
    }
}
