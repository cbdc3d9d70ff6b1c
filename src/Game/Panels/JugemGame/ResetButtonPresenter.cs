/*
 * Resets the Jugem counters on each click and flashes the button by dropping its alpha to 0 and
 * fading it back to 1.
 */
using UniRx;
using UnityEngine;
using DG.Tweening;
using Dorvimex.Common.UI;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class ResetButtonPresenter : MonoBehaviour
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
            GetComponent<Trigger>().OnClick
                .Subscribe(_ =>
                {
                    // The model ignores the reset when play is not allowed or the panel is
                    // cleared, but the flash below still runs on every click.
                    _jugemGameModel.ResetAllNumber();
                    CanvasGroup.alpha = 0;
                    // The fade back in starts after a 0.1 s delay and lasts 0.1 s, so the button
                    // reappears about 0.2 s after the click.
                    CanvasGroup.DOFade(1, 0.1f).SetDelay(0.1f);
                });
        }
    }
}
