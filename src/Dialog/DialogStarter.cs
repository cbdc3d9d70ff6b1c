/*
 * Plays a dialog's opening animation. Awake hides the backdrop and drops the body 48 units, then
 * Start fades the backdrop in over 0.2 seconds and springs the body up to zero with an OutBack
 * ease.
 */
using DG.Tweening;
using UnityEngine;

namespace Dorvimex.Dialog
{
    public class DialogStarter : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup _backCanvasGroup = default;

        [SerializeField]
        private RectTransform _bodyRectTransform = default;
        
        private void Awake()
        {
            _backCanvasGroup.alpha = 0.0f;
            _bodyRectTransform.localPosition = new Vector3(0, -48, 0);
        }

        private void Start()
        {
            _backCanvasGroup.DOFade(1, 0.2f);
            _bodyRectTransform.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack);
        }
    }
}
