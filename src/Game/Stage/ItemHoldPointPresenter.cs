/*
 * Connects a hold point's model and view to clicks and the inventory. At Start it checks the
 * configuration and shows the held item without animation. It then splits clicks into two
 * branches. A take branch moves a held item into the inventory. A put branch places the selected
 * inventory item, if that item is allowed. A last subscription turns each later change of the held
 * item into an animated show or hide. Points that only allow taking never show a sprite: when they
 * become empty, they are hidden and made non-interactive.
 */
using Dorvimex.Common;
using Dorvimex.Game.Items;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    // ItemHoldPointModel, ItemHoldPointViewを利用する
    [RequireComponent(typeof(ItemHoldPointModel), typeof(ItemHoldPointView))]
    public class ItemHoldPointPresenter : SerializedMonoBehaviour
    {
        [Inject] private readonly InventoryModel _inventoryModel;
        
        [LabelText("取ることができるか")]
        [SerializeField] private bool _canGetItem = true;

        [LabelText("置くことができるか")]
        [SerializeField] private bool _canPutItem;

        [ShowIf("_canPutItem", true)]
        [SerializeField] private Dictionary<ItemType, Sprite> _holdPossibleItemSpriteList;

        private ItemHoldPointModel _itemHoldPointModel;
        private ItemHoldPointView _itemHoldPointView;

        private void Start()
        {
            _itemHoldPointModel = GetComponent<ItemHoldPointModel>();
            _itemHoldPointView = GetComponent<ItemHoldPointView>();

            // Runs before InitView, so a point that allows putting fails at Start when its allowed
            // list is empty.
            CheckMinSpriteList();
            
            InitView();
            SetSubscribeClick();
            SetReactiveHoldItem();
        }

        private void CheckMinSpriteList()
        {
            if (!_canPutItem) return;
            if (_holdPossibleItemSpriteList.Count == 0)
                throw new System.NotImplementedException("アイテムを置けるのにその許可リストが空です");
        }

        private void InitView()
        {
            // When putting is allowed, the held item, including a saved or initial one, must be a
            // key of the dictionary, or the indexer throws.
            if (_itemHoldPointModel.HoldItem.Value != ItemType.None)
            {
                if (_canPutItem)
                {
                    _itemHoldPointView.ShowItem(
                        _holdPossibleItemSpriteList[_itemHoldPointModel.HoldItem.Value], false);
                }

                // A take-only point that holds an item keeps its view as laid out in the scene.
                return;
            }

            if (_canPutItem)
            {
                _itemHoldPointView.HideItem(false);
            }
            else
            {
                // An empty take-only point is hidden and stops receiving raycasts, so it cannot be
                // clicked.
                _itemHoldPointView.Inactive(false);
            }
        }

        private void SetSubscribeClick()
        {
            // Publish().RefCount() lets both branches share one subscription to OnClick.
            var subject = GetComponent<ITrigger>().OnClick.Publish().RefCount();

            if (_canGetItem)
            {
                // Each Where runs when the click arrives, before either delayed action changes the
                // model. So one click either takes or puts, never both.
                subject.Where(_ => _itemHoldPointModel.HoldItem.Value != ItemType.None).DelayFrame(1).Subscribe(x =>
                {
                    _inventoryModel.AddItem(_itemHoldPointModel.HoldItem.Value);
                    _itemHoldPointModel.ReleaseItem();
                }).AddTo(gameObject);
            }

            if (_canPutItem)
            {
                subject.Where(_ => _itemHoldPointModel.HoldItem.Value == ItemType.None).DelayFrame(1).Subscribe(_ =>
                {
                    // A click with no item selected does nothing.
                    if (_inventoryModel.UsedItem.Value == ItemType.None)
                        return;

                    // Items that are not in the dictionary are ignored and stay in the inventory.
                    if (_holdPossibleItemSpriteList.ContainsKey(_inventoryModel.UsedItem.Value))
                    {
                        _itemHoldPointModel.PutItem(_inventoryModel.UsedItem.Value);
                        _inventoryModel.RemoveItem();
                    }
                }).AddTo(gameObject);
            }
        }

        private void SetReactiveHoldItem()
        {
            // Skip(1) drops the current value that ReactiveProperty sends on subscribe, because
            // InitView has already drawn it. DistinctUntilChanged ignores repeated values.
            var subject = _itemHoldPointModel.HoldItem.Skip(1).DistinctUntilChanged();

            subject.Where(x => x == ItemType.None).Subscribe(_ =>
            {
                if (_canPutItem)
                {
                    _itemHoldPointView.HideItem();
                }
                else
                {
                    _itemHoldPointView.Inactive();
                }
            }).AddTo(gameObject);

            // Take-only points have no sprites, so they never react to an item arriving.
            if (!_canPutItem) return;

            subject.Where(x => x != ItemType.None).Subscribe(x =>
            {
                _itemHoldPointView.ShowItem(_holdPossibleItemSpriteList[x]);
            }).AddTo(gameObject);
        }
    }
}
