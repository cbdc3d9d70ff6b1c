/*
 * Slides the back arrow to local Y 0 and fades it in, or slides it to Y -12 and fades it out, both
 * over 0.3 seconds. The RectTransform and CanvasGroup are looked up on first use.
 */
using UnityEngine;
using DG.Tweening;

namespace Dorvimex.Game.Stage.Wall.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class BackArrowView : MonoBehaviour
    {
        RectTransform _rectTransform;
        CanvasGroup _canvasGroup;

        RectTransform RectTransform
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

        CanvasGroup CanvasGroup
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

        public void Show()
        {
            CanvasGroup.blocksRaycasts = true;
            RectTransform.DOLocalMoveY(0, 0.3f).SetEase(Ease.OutCubic);
            CanvasGroup.DOFade(1, 0.3f);
        }

        public void Hide()
        {
            // Raycast blocking switches off at once rather than when the fade ends, so a fading
            // arrow takes no clicks.
            CanvasGroup.blocksRaycasts = false;
            RectTransform.DOLocalMoveY(-12, 0.3f).SetEase(Ease.OutCubic);
            CanvasGroup.DOFade(0, 0.3f);
        }

    }
}
