/*
 * Shows or hides one hint-dialog panel depending on whether HintModel's current state equals the
 * HintState set in the inspector. The starting state is applied instantly, and later changes are
 * applied with a fade.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Dialog.Hint
{
    public class ContentsPresenter : MonoBehaviour
    {
        [Inject]
        private readonly HintModel _hintModel = default;

        private ContentsView _contentsView;

        [SerializeField]
        private HintState _hintState = default;

        private void Start()
        {
            _contentsView = GetComponent<ContentsView>();

            InitView();

            _hintModel.CurrentState
                .DistinctUntilChanged()
                .Skip(1)
                .Subscribe(x =>
                {
                    if (x == _hintState)
                    {
                        _contentsView.Show();
                    }
                    else
                    {
                        _contentsView.Hide();
                    }
                });
        }

        private void InitView()
        {
            if (_hintModel.CurrentState.Value == _hintState)
            {
                _contentsView.Show(false);
            }
            else
            {
                _contentsView.Hide(false);
            }
        }
    }
}
