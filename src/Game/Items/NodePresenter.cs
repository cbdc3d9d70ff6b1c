/*
 * Wires one inventory node. Clicks on its Trigger drive InventoryModel and NodeModel.
 * Subscriptions carry changes from InventoryModel to NodeModel, and from NodeModel to NodeView.
 * Each node compares the inventory's UsedItem and ShowedItem with its own Item, so every node
 * holding that item type reacts together. A matching removal from the item list clears the model,
 * which animates the view away and destroys the GameObject. All subscriptions except the Trigger
 * one are tied to the GameObject with AddTo.
 */
using UnityEngine;
using Zenject;
using UniRx;
using Dorvimex.Common.UI;

namespace Dorvimex.Game.Items
{
    public class NodePresenter : MonoBehaviour
    {
        private NodeModel _nodeModel;
        private NodeView _nodeView;

        [Inject]
        readonly InventoryModel _inventoryModel;

        [SerializeField] Trigger _trigger;

        private void Start()
        {
            _nodeModel = GetComponent<NodeModel>();
            _nodeView = GetComponent<NodeView>();

            _trigger
                .OnClick
                .Subscribe(_ => 
                {
                    OnClickNode();
                });

            // Order matters: ItemCreatorView has already set the item, so SetReactiveItem calls
            // NodeView.Init at once. The Used and Showed subscriptions then immediately call
            // StopUsing and StopShowing, which rely on the frame references Init stores.
            SetReactiveItemList();
            SetReactiveItem();
            SetReactiveUsed();
            SetReactiveShowed();
            // UsedItem and ShowedItem replay their current value on subscribe, so a node created
            // through AddItem starts both in use and on show.
            SetReactiveInventoryUsed();
            SetReactiveInventoryShowed();
        }

        private void SetReactiveInventoryShowed()
        {
            // Share lets the two filtered subscriptions below run off one DistinctUntilChanged
            // chain.
            var showed = _inventoryModel.ShowedItem.DistinctUntilChanged().Share();

            // The comparison reads the node's item at the moment of each emission, not at
            // subscription time.
            showed
                .Where(x => x == _nodeModel.Item.Value)
                .Subscribe((t) =>
                {
                    _nodeModel.ShowNode(true);
                })
                .AddTo(gameObject);

            showed
                .Where(x => x != _nodeModel.Item.Value)
                .Subscribe((t) =>
                {
                    _nodeModel.ShowNode(false);
                })
                .AddTo(gameObject);
        }
        private void SetReactiveInventoryUsed()
        {
            var used = _inventoryModel.UsedItem.DistinctUntilChanged().Share();

            used
                .Where(x => x == _nodeModel.Item.Value)
                .Subscribe((t) =>
                {
                    _nodeModel.UseNode(true);
                })
                .AddTo(gameObject);

            used
                .Where(x => x != _nodeModel.Item.Value)
                .Subscribe((t) => 
                {
                    _nodeModel.UseNode(false);
                })
                .AddTo(gameObject);
        }

        private void SetReactiveItemList()
        {
            // Fires for every node whose item equals the removed value, not just one.
            _inventoryModel
            .ItemList
            .ObserveRemove()
            .Where(x => x.Value == _nodeModel.Item.Value)
            .Subscribe(x =>
            {
                _nodeModel.Destroy();
            })
            .AddTo(gameObject);
        }
        private void SetReactiveItem()
        {
            var item = _nodeModel.Item.DistinctUntilChanged().Share();

            // Item None is the removal signal; any other value initialises the view.
            item
                .Where(x => x != ItemType.None)
                .Subscribe((ItemType item) =>
                {
                    _nodeView.Init(item);
                })
                .AddTo(gameObject);

            item
                .Where(x => x == ItemType.None)
                .Subscribe((t) =>
                {
                    _nodeView.Destroy();
                })
                .AddTo(gameObject);
        }

        private void SetReactiveUsed()
        {
            var used = _nodeModel.IsUsed.DistinctUntilChanged().Share();

            used
                .Where(x => x)
                .Subscribe((t) =>
                {
                    _nodeView.StartUsing();
                })
                .AddTo(gameObject);

            used
                .Where(x => !x)
                .Subscribe((t) =>
                {
                    _nodeView.StopUsing();
                })
                .AddTo(gameObject);
        }

        private void SetReactiveShowed()
        {
            var showed = _nodeModel.IsShowed.DistinctUntilChanged().Share();

            showed
                .Where(x => x == true)
                .Subscribe((t) =>
                {
                    _nodeView.StartShowing();
                })
                .AddTo(gameObject);

            showed
                .Where(x => x == false)
                .Subscribe((t) =>
                {
                    _nodeView.StopShowing();
                })
                .AddTo(gameObject);
        }
    
        /// <summary>
        /// Clicks cycle through three states: not in use becomes in use; in use but not shown
        /// becomes shown; in use and shown clears both to None. For example, the first click on a
        /// node makes its item UsedItem, the second makes it ShowedItem, and the third clears both.
        /// The node flags are also set directly here. The inventory subscriptions then send the
        /// same values, which DistinctUntilChanged drops.
        /// </summary>
        private void OnClickNode()
        {
            if (!_nodeModel.IsUsed.Value)
            {
                _inventoryModel.UseItem(_nodeModel.Item.Value);
                _nodeModel.UseNode(true);
            }
            else
            {
                if (_nodeModel.IsShowed.Value)
                {
                    _inventoryModel.UseItem(ItemType.None);
                    _nodeModel.UseNode(false);
                    _inventoryModel.ShowItem(ItemType.None);
                    _nodeModel.ShowNode(false);
                }
                else
                {
                    _inventoryModel.ShowItem(_nodeModel.Item.Value);
                    _nodeModel.ShowNode(true);
                }
            }
        }

    }

}
