/*
 * Moves a RectTransform between its first recorded local position and that position plus a fixed
 * offset. Activate goes to the offset position and Inactivate goes back, either tweened after a
 * delay or set at once. Targets are absolute, so repeated calls do not add up.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    public class ActivatorViewWithMove : MonoBehaviour, IActivateView
    {
        [SerializeField] private Vector3 _moveValue;
        [SerializeField] private float _duration = 0.3f;
        [SerializeField] private float _delay;

        private RectTransform _rectTransform;
        /// <summary>
        /// Nullable so that "not recorded yet" differs from a real position of zero.
        /// </summary>
        private Vector3? _initPos;

        private RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }

                return _rectTransform;
            }
        }

        /// <summary>
        /// Recorded on the first Activate or Inactivate, so the position at that moment becomes the
        /// base for all later moves.
        /// </summary>
        private Vector3 InitPos
        {
            get
            {
                // null is the "not captured yet" marker.
                if (_initPos == null)
                {
                    _initPos = RectTransform.localPosition;
                }

                return _initPos.Value;
            }
        }

        public void Activate(bool isAnimation = true)
        {
            if (isAnimation)
            {
                // Example: InitPos (0,0,0) and _moveValue (100,0,0) move the object to (100,0,0);
                // a second Activate targets the same point.
                RectTransform.DOLocalMove(InitPos + _moveValue, _duration).SetDelay(_delay);
            }
            else
            {
                RectTransform.localPosition = InitPos + _moveValue;
            }
        }

        public void Inactivate(bool isAnimation = true)
        {
            if (isAnimation)
            {
                RectTransform.DOLocalMove(InitPos, _duration).SetDelay(_delay);
            }
            else
            {
                RectTransform.localPosition = InitPos;
            }
        }
    }
}
