/*
 * Turns each click on this object's Trigger into an AddJugem call on the serialized model and
 * flashes the button through its CanvasGroup.
 */
using Dorvimex.Common.UI;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class AddButtonPresenter : MonoBehaviour
    {
        [SerializeField] private JugemGameModel _jugemGameModel;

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
            GetComponent<Trigger>().OnClick.Subscribe(_ => {
                _jugemGameModel.AddJugem();

                // Snapping alpha to 1 first restarts the flash on every click; the fade then waits
                // 0.1 s and takes 0.1 s to reach 0.
                CanvasGroup.alpha = 1;

                CanvasGroup.DOFade(0, 0.1f).SetDelay(0.1f);
            });
        }
    }
}
