/*
 * Connects one switch, chosen by _switchIndex, to AllSwitchersBModel: a click pushes that index,
 * and a replacement at that index in SwitchList updates the view.
 */
using UnityEngine;
using Zenject;
using UniRx;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class SwitchPresenter : MonoBehaviour
    {
        [Inject]
        readonly AllSwitchersBModel _allSwitchersBModel;
        
        /// <summary>
        /// Set per switch in the inspector; it must match the switch's position in SwitchList.
        /// </summary>
        [SerializeField] int _switchIndex;

        private SwitchView _switchView;

        private void Start()
        {
            _switchView = GetComponent<SwitchView>();

            this.GetComponent<Common.UI.Trigger>()
                .OnClick
                .Subscribe((Unit _) =>
                    {
                        _allSwitchersBModel.PushSwitch(_switchIndex);
                    }
                )
                .AddTo(gameObject);

            _allSwitchersBModel
                .SwitchList
                .ObserveReplace()
                .Where(x => x.Index == _switchIndex)
                .Subscribe(x => _switchView.ChangeSwitch(x.NewValue))
                .AddTo(gameObject);
        }
    }

}
