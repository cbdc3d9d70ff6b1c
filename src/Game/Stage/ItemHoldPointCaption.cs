/*
 * Shows a configured caption when this object's ITrigger is clicked while the inventory's used
 * item is in a configured list. Other used items show nothing.
 */
using Dorvimex.Common;
using Dorvimex.Game.Caption;
using Dorvimex.Game.Items;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    public class ItemHoldPointCaption : MonoBehaviour
    {
        [Inject] private readonly InventoryModel _inventoryModel;
        [Inject] private readonly CaptionModel _captionModel;

        [SerializeField] private CaptionType _captionId;
        [SerializeField] private List<ItemType> _itemList;

        private void Start()
        {
            GetComponent<ITrigger>().OnClick
                .Subscribe(_ =>
                {
                    // The used item is read when the click happens, and a list without None never
                    // matches an empty selection.
                    if (_itemList.Contains(_inventoryModel.UsedItem.Value))
                    {
                        _captionModel.ShowCaption(_captionId);
                    }
                }).AddTo(gameObject);
        }
    }
}
