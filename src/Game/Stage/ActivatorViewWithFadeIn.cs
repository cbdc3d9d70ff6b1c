/*
 * Shows and hides a CanvasGroup by fading its alpha: Activate fades to 1 after an optional delay,
 * and Inactivate fades to 0. Interaction and raycast blocking switch at once, before any fade
 * finishes. The fade-in tween is kept so a later Inactivate can kill it.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(CanvasGroup))]
    public class ActivatorViewWithFadeIn : MonoBehaviour, IActivateView
    {
        [SerializeField] private float _duration = 0.3f;
        [SerializeField] private float _delay;

        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Holds only the most recent fade-in tween; fade-outs are not stored.
        /// </summary>
        private Tweener _tweener;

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
            CanvasGroup.interactable = true;
            // Input is enabled immediately, so the object can be clicked while it is still fading
            // in.
            CanvasGroup.blocksRaycasts = true;

            if (isAnimation)
            {
                // _delay applies only to the fade-in. A fade-in started with a 0.5 delay stays
                // transparent for 0.5 s.
                _tweener = CanvasGroup.DOFade(1, _duration).SetDelay(_delay);
            }
            else
            {
                CanvasGroup.alpha = 1;
            }
        }

        public void Inactivate(bool isAnimation = true)
        {
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;

            // A fade-in still pending or running would show the object again after this.
            _tweener?.Kill();

            if (isAnimation)
            {
                // The fade-out starts with no delay.
                CanvasGroup.DOFade(0, _duration);
            }
            else
            {
                CanvasGroup.alpha = 0;
            }
        }
    }
}
