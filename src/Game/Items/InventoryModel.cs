/*
 * Holds the player's inventory as a reactive list plus two reactive selections, the item in use
 * and the item on show, and persists the list with Easy Save under the key
 * "InventoryModel_ItemList". The constructor restores the saved list. AddItem and RemoveItem
 * change the list, set or clear both selections, and save a fresh copy each time. UseItem and
 * ShowItem change only their selection and save nothing.
 */
using System.Collections.Generic;
using UniRx;
using Zenject;
using UnityEngine;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Items
{
    public class InventoryModel
    {
        [Inject]
        AudioManager _audioManager;

        public ReactiveProperty<ItemType> UsedItem { get; } = new ReactiveProperty<ItemType>(ItemType.None);
        public ReactiveProperty<ItemType> ShowedItem { get; }  = new ReactiveProperty<ItemType>(ItemType.None);
        public ReactiveCollection<ItemType> ItemList { get; } = new ReactiveCollection<ItemType>();

        public InventoryModel()
        {
            var list = new List<ItemType>();
            // Zenject fills [Inject] fields after the constructor has run, so this loading step
            // cannot use _audioManager.
            if (ES3.KeyExists(nameof(InventoryModel) + "_ItemList"))
            {
                list = ES3.Load<List<ItemType>>(nameof(InventoryModel) + "_ItemList");
            }

            foreach(var item in list)
            {
                ItemList.Add(item);
            }
        }

        public void AddItem(ItemType item)
        {
            _audioManager.PlaySoundEffect(SoundEffect.Lapu2);
            ItemList.Add(item);
            UsedItem.Value = item;
            ShowedItem.Value = item;
            // A new List copy of the collection is what gets saved, not the ReactiveCollection
            // itself.
            ES3.Save<List<ItemType>>(nameof(InventoryModel) + "_ItemList", new List<ItemType>(ItemList));
        }

        public void RemoveItem()
        {
            RemoveItem(UsedItem.Value);
        }
        public void RemoveItem(ItemType item)
        {
            Debug.Log("アイテムの削除: " + item);
            // Remove drops only the first matching entry; with no match, both selections are still
            // cleared and the list is saved again.
            ItemList.Remove(item);
            UsedItem.Value = ItemType.None;
            ShowedItem.Value = ItemType.None;
            ES3.Save<List<ItemType>>(nameof(InventoryModel) + "_ItemList", new List<ItemType>(ItemList));
        }
        
        public void UseItem(ItemType item)
        {
            UsedItem.Value = item;
        }
        public void ShowItem(ItemType item)
        {
            ShowedItem.Value = item;
        }
    }
}
