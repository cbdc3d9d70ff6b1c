/*
 * Flashes a caution: the CanvasGroup starts invisible, then each ShowCaution snaps it to full
 * alpha and fades it out over one second.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Dialog.Hint
{
    public class CautionView : MonoBehaviour
    {
        private CanvasGroup _canvasGroup;

        private DG.Tweening.Tweener _tweener;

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

        private void Awake()
        {
            CanvasGroup.alpha = 0;
        }

        public void ShowCaution()
        {
            // Killing the previous fade lets a repeated failure restart the flash instead of
            // leaving two tweens fighting over alpha.
            _tweener?.Kill();
            CanvasGroup.alpha = 1;
            _tweener = CanvasGroup.DOFade(0, 1.0f).SetEase(Ease.InQuart);
        }
    }
}
