using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.RedClock
{
    public class MinuteHandPresenter : MonoBehaviour
    {
        [SerializeField] private RedClockModel _redClockModel;
        [SerializeField] private bool _isUpwardMinuteHand;

        private HandView _handView;

        private void Start()
        {
            _handView = GetComponent<HandView>();

            // One shared subscription for both filters. ReactiveProperty sends its current value
            // on subscribe and Replay(1) hands it to both, so the starting direction is applied at
            // once.
            var isUpwardMinuteHand = _redClockModel.IsUpwardMinuteHand
                .DistinctUntilChanged()
                .Replay(1).RefCount();

            // This hand is shown only while the model's direction matches its own flag, so exactly
            // one of the two hands is visible.
            isUpwardMinuteHand.Where(x => x == _isUpwardMinuteHand)
                .Subscribe(_ =>
                {
                    _handView.Show();
                });
            
            isUpwardMinuteHand.Where(x => x != _isUpwardMinuteHand)
                .Subscribe(_ =>
                {
                    _handView.Hide();
                });
        }
    }
}
