/*
 * Shows the delete-save confirmation while TitleModel's state is CheckDelSaveData and hides it for
 * every other state.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Title.CheckDelSaveData
{
    public class CheckDelSaveDataPresenter : MonoBehaviour
    {
        [Inject]
        private readonly TitleModel _titleModel = default;

        private CheckDelSaveDataView _checkDelSaveDataView;

        private void Start()
        {
            _checkDelSaveDataView = GetComponent<CheckDelSaveDataView>();

            // DistinctUntilChanged keeps a repeated state from restarting the same fade and
            // toggling input again.
            _titleModel.State
                .DistinctUntilChanged()
                .Subscribe(x =>
                {
                    if (x == TitleState.CheckDelSaveData)
                    {
                        _checkDelSaveDataView.Show();
                    }
                    else
                    {
                        _checkDelSaveDataView.Hide();
                    }
                });
        }
    }
}
