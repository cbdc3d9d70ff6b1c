using UnityEngine;
using DG.Tweening;

namespace Dorvimex.Game.Stage.Wall.UI
{
    [RequireComponent (typeof (CanvasGroup))]
    public class HorizontalArrowView : MonoBehaviour
    {
        /// <summary>
        /// The resting X position is captured in Awake, before any presenter's Start can call Show.
        /// Show returns the arrow to this spot, and Hide moves it relative to wherever it currently
        /// is.
        /// </summary>
        float _posX;
        RectTransform _rectTransform;
        RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform> ();
                }

                return _rectTransform;
            }
        }
        CanvasGroup _canvasGroup;
        CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup> ();
                }

                return _canvasGroup;
            }
        }

        readonly int _offsetX = 12;

        void Awake()
        {
            _posX = RectTransform.localPosition.x;
        }

        public void Show(HorizontalDirection horizontalDirection)
        {
            RectTransform.DOLocalMoveX (_posX, 0.3f).SetEase (Ease.OutCubic);
            CanvasGroup.interactable = true;
            CanvasGroup.DOFade (1, 0.3f);
        }

        public void Hide(HorizontalDirection horizontalDirection)
        {
            // The slide is relative: 12 units multiplied by the direction's integer value, so the
            // sign of the enum value picks the side it slides off to. Calling Hide twice in a row
            // moves the arrow twice.
            RectTransform.DOLocalMoveX (_offsetX * (int)horizontalDirection, 0.3f).SetEase (Ease.OutCubic).SetRelative (true);
            CanvasGroup.interactable = false;
            CanvasGroup.DOFade (0, 0.3f);
        }
    }
}
