/*
 * Fades a pin button's CanvasGroup, out to 0 over 0.2 s when it is pushed and back to 1 over 0.1 s
 * on reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.HexButtons
{
    public class PinButtonView : MonoBehaviour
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

        public void Pushed()
        {
            CanvasGroup.DOFade(0f, 0.2f);
        }

        public void Reset()
        {
            CanvasGroup.DOFade(1f, 0.1f);
        }
    }
}
