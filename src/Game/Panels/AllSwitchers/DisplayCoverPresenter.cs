/*
 * Keeps the display cover in step with the second switch panel's power: Start snaps the cover to
 * the current state without animation, then animates it on later changes.
 */
using System;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.AllSwitchers
{
  public class DisplayCoverPresenter : MonoBehaviour
    {
        [Zenject.Inject] private readonly AllSwitchersBModel _allSwitchersBModel;
        private DisplayCoverView _displayCoverView;

        private void Start()
        {
            _displayCoverView = GetComponent<DisplayCoverView>();
      
            InitView();

            // ReactiveProperty replays its current value on subscribe; Skip(1) drops that replay
            // because InitView already applied it, so only real changes animate.
            _allSwitchersBModel.IsOn
                .DistinctUntilChanged()
                .Skip(1)
                .Subscribe(x =>
                {
                    if (x)
                    {
                        _displayCoverView.PowerOn();
                    }
                    else
                    {
                        _displayCoverView.PowerOff();
                    }
                })
                .AddTo(gameObject);
        }

        private void InitView()
        {
            if (_allSwitchersBModel.IsOn.Value)
            {
                _displayCoverView.PowerOn(false);
            }
            else
            {
                _displayCoverView.PowerOff(false);
            }
        }
    }
}
