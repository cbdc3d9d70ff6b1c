/*
 * Keeps the item held at one point as a reactive value and saves it under "ItemHoldPointModel"
 * plus a suffix. Awake loads the saved item, or the configured initial item if none is saved.
 * PutItem and ReleaseItem update the value and save it straight away.
 */
using Dorvimex.Game.Items;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    public class ItemHoldPointModel : MonoBehaviour
    {
        /// <summary>
        /// Starts as None until Awake applies the initial or saved item.
        /// </summary>
        public ReactiveProperty<ItemType> HoldItem { get; } = new ReactiveProperty<ItemType>(ItemType.None);

        /// <summary>
        /// Two points with the same suffix read and write the same save entry.
        /// </summary>
        [SerializeField] private string _saveSuffix;
        [SerializeField] private ItemType _initItem;

        private void Awake()
        {
            // The initial item is set first and replaced only when save data exists.
            HoldItem.Value = _initItem;
            
            // 保存データの中身のアイテムをセットする
            if (ES3.KeyExists("ItemHoldPointModel"+_saveSuffix))
            {
                HoldItem.Value = ES3.Load<ItemType>("ItemHoldPointModel"+_saveSuffix);
            }
        }

        /// <summary>
        /// アイテムを置く
        /// </summary>
        /// <param name="item"></param>
        public void PutItem(ItemType item)
        {
            HoldItem.Value = item;
            // Saves on every put, so a reload restores the item through Awake.
            ES3.Save("ItemHoldPointModel" + _saveSuffix, HoldItem.Value);
        }

        /// <summary>
        /// アイテム所持をなしにする
        /// </summary>
        public void ReleaseItem()
        {
            HoldItem.Value = ItemType.None;
            ES3.Save("ItemHoldPointModel" + _saveSuffix, ItemType.None);
        }
    }
}
