/*
 * Asks the injected PlayingCardsModel to check for a solution five frames after each click on this
 * object's trigger.
 */
using UniRx;
using UnityEngine;
using Zenject;
using Dorvimex.Game.Items;

namespace Dorvimex.Game.Panels.PlayingCards
{
    public class FramePresenter : MonoBehaviour
    {
        [Inject] private readonly PlayingCardsModel _playingCardsModel;

        private void Start()
        {
            GetComponent<Common.ITrigger>().OnClick.DelayFrame(5).Subscribe(_ =>
            {
                _playingCardsModel.CheckCard();
            });
        }
    }
}
