/*
 * Blinks this CanvasGroup forever between 0 and 1 in 0.3 s halves, starting from transparent.
 */
using UnityEngine;
using DG.Tweening;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class VerticalLedBlink : MonoBehaviour
    {
        [SerializeField] private int _index;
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

        private void Start()
        {
            CanvasGroup.alpha = 0;
            // Same stagger as cleared bottles: _index 7 waits 7 % 6 * 0.1 = 0.1 s.
            CanvasGroup.DOFade(1, 0.3f)
                .SetDelay(_index % 6 * 0.1f)
                .SetLoops(-1, LoopType.Yoyo);
        }
    }
}
