/*
 * Passes every SwitchOnNumber value from AllSwitchersBModel to ProgressbarView, so the bar length
 * tracks that number.
 */
using UnityEngine;
using Zenject;
using UniRx;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class ProgressbarPresenter : MonoBehaviour
    {
        [Inject]
        readonly AllSwitchersBModel _allSwitchersBModel;

        private ProgressbarView _progressbarView;

        private void Start()
        {
            _progressbarView = GetComponent<ProgressbarView>();

            _allSwitchersBModel
                .SwitchOnNumber
                .Subscribe(x => _progressbarView.ChangeProgress(x))
                .AddTo(gameObject);
        }
    }
}
