/*
 * Shows this short-hand image when the model's current position equals its serialized type, and
 * hides it for every other position.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.RedClock
{
    public class ShortHandPresenter : MonoBehaviour
    {
        [SerializeField] private RedClockModel _redClockModel;
        [SerializeField] private ShortHandType _shortHandType;

        private HandView _handView;

        private void Start()
        {
            _handView = GetComponent<HandView>();

            // Replay(1) with RefCount shares one source subscription and still delivers the
            // current position to the second filter.
            var currentShortHand = _redClockModel.CurrentShortHand
                .DistinctUntilChanged()
                .Replay(1).RefCount();

            currentShortHand.Where(x => x == _shortHandType)
                .Subscribe(_ =>
                {
                    _handView.Show();
                });
            
            currentShortHand.Where(x => x != _shortHandType)
                .Subscribe(_ =>
                {
                    _handView.Hide();
                });
        }
    }
}
