/*
 * Bridges InventoryModel and ItemCreatorView: at Start it creates a node for each item already in
 * the list, then one more for every later addition.
 */
using UnityEngine;
using Zenject;
using UniRx;

namespace Dorvimex.Game.Items
{
    public class InventoryPresenter : MonoBehaviour
    {
        [Inject]
        readonly InventoryModel _inventoryModel;

        [Inject]
        readonly ItemCreatorView _itemCreatorView;

        private void Start()
        {
            // ObserveAdd reports only future additions, so items restored from save need this pass
            // first.
            Init();
            _inventoryModel
                .ItemList
                .ObserveAdd()
                .Subscribe(x => 
                {
                    _itemCreatorView.AddItem(x.Value);
                });
        }

        private void Init()
        {
            foreach(var item in _inventoryModel.ItemList)
            {
                _itemCreatorView.AddItem(item);
            }
        }
    }
}
