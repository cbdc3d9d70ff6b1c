/*
 * Shows one token once this model's counter reaches the inspector's _pointIndex and hides it when
 * the counter falls below. When play is not allowed, the token starts hidden.
 */
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class JugemPresenter : MonoBehaviour
    {
        [SerializeField] private JugemGameModel _jugemGameModel;

        private JugemView _jugemView;
        [SerializeField] private int _pointIndex; // たま当てたら表示させるindex

        private void Start()
        {
            _jugemView = GetComponent<JugemView>();

            Init();

            _jugemGameModel._jugemNumber
                .DistinctUntilChanged()
                .Skip(1) // 初期化タイミング以外にイベント発火
                .Subscribe(x =>
                {
                    // Example with _pointIndex 4: a counter of 5 shows the token, and a wrap to 1
                    // or a reset to 3 hides it. A token with index 1 or lower is never hidden by a
                    // change.
                    if (x >= _pointIndex)
                    {
                        _jugemView.Show();
                    }
                    else if (x == 1 && _pointIndex != 1)
                    {
                        _jugemView.Hide();
                    }
                    else if (x < _pointIndex && _pointIndex != 1)
                    {
                        _jugemView.Hide();
                    }
                });
        }

        private void Init()
        {
            if (!_jugemGameModel.CanPlay)
            {
                _jugemView.Hide();
                return;
            }

            // Below the threshold Init changes nothing, so the token keeps the alpha it has in the
            // scene.
            if (_jugemGameModel._jugemNumber.Value >= _pointIndex)
            {
                _jugemView.Show();
            }
        }
    }
}
