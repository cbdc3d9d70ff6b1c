/*
 * Drives the JugemGame label. When play is allowed, the label fades in while this model's counter
 * is 10 and fades out for any other value. Otherwise it shows the blinking not-connected state and
 * never subscribes to the counter.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class LabelPresenter : MonoBehaviour
    {
        [SerializeField] private JugemGameModel _jugemGameModel;
        private LabelView _labelView;

        private void Start()
        {
            _labelView = GetComponent<LabelView>();

            if (_jugemGameModel.CanPlay)
            {
                Subscribe();
            }
            else
            {
                _labelView.ShowNotConnected();
            }
        }

        private void Subscribe()
        {
            _jugemGameModel._jugemNumber
                .DistinctUntilChanged()
                .Subscribe(x =>
                {
                    if (x == 10)
                    {
                        _labelView.Show();
                    }
                    else
                    {
                        _labelView.Hide();
                    }
                });
        }
    }
}
