/*
 * Hides the display object when the panel starts unpowered or already cleared, and hides it again
 * 1.5 s after the power later goes off.
 */
using System;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class DisplayPresenter : MonoBehaviour
    {
        [Zenject.Inject] private readonly AllSwitchersBModel _allSwitchersBModel;

        private void Start()
        {
            if (!_allSwitchersBModel.IsOn.Value || _allSwitchersBModel.IsCleared.Value)
            {
                gameObject.SetActive(false);
            }
            
            _allSwitchersBModel.IsOn
                .DistinctUntilChanged()
                .Skip(1)
                .Where(x => !x)
                .Delay(TimeSpan.FromSeconds(1.5f))
                .Subscribe(_ =>
                {
                    gameObject.SetActive(false);
                })
                .AddTo(gameObject);
        }
    }
}
