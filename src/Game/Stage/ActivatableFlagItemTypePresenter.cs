/*
 * Activates this object's IActivateView components only when the ItemType saved under a configured
 * ES3 key equals the configured ItemType. Any other saved value, or a missing key, inactivates
 * them. State is applied without animation at Start, then with animation on each
 * SaveFlagModel.OnCheck.
 */
using Dorvimex.Game.Items;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// 指定のItemTypeとセーブデータとの中身を参照して、違ったらアクティベートするクラス
    /// </summary>
    public class ActivatableFlagItemTypePresenter : MonoBehaviour
    {
        [Inject] private readonly SaveFlagModel _saveFlagModel;

        [SerializeField] private string _saveDataKey;
        [SerializeField] private ItemType _itemType;

        private IActivateView[] _activateViewList;

        private void Start()
        {
            _activateViewList = GetComponents<IActivateView>();

            CheckSaveData(false);

            _saveFlagModel.OnCheck.Subscribe(_ =>
            {
                CheckSaveData(true);
            }).AddTo(gameObject);
        }

        private void CheckSaveData(bool isAnimation)
        {
            if (!ES3.KeyExists(_saveDataKey))
            {
                foreach (var activateView in _activateViewList)
                {
                    activateView.Inactivate(isAnimation);
                }

                return;
            }

            // ES3 must hold an ItemType under this key; once KeyExists passes, nothing else guards
            // the load.
            var itemType = ES3.Load<ItemType>(_saveDataKey);

            // Example: with _itemType set to JugWithRedWater, a saved None inactivates the views
            // and a saved JugWithRedWater activates them.
            if (itemType != _itemType)
            {
                foreach (var activateView in _activateViewList)
                {
                    activateView.Inactivate(isAnimation);
                }

                return;
            }

            foreach (var activateView in _activateViewList)
            {
                activateView.Activate(isAnimation);
            }
        }
    }
}
