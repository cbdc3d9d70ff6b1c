/*
 * Per-node reactive state: the item the node holds, and whether it is in use and on show.
 */
using UnityEngine;
using UniRx;

namespace Dorvimex.Game.Items
{
    public class NodeModel : MonoBehaviour
    {
        public ReactiveProperty<ItemType> Item { get; } = new ReactiveProperty<ItemType>(ItemType.None);
        public ReactiveProperty<bool> IsUsed { get; } = new ReactiveProperty<bool>(false);
        public ReactiveProperty<bool> IsShowed { get; } = new ReactiveProperty<bool>(false);

        public void SetItem(ItemType item)
        {
            Item.Value = item;
        }

        /// <summary>
        /// Setting Item to None makes NodePresenter play the view's exit animation; the two flags
        /// are then cleared so the frame sprite and raised position reset too.
        /// </summary>
        public void Destroy()
        {
            Item.Value = ItemType.None;
            UseNode(false);
            ShowNode(false);
        }

        public void UseNode(bool value)
        {
            IsUsed.Value = value;
        }

        public void ShowNode(bool value)
        {
            IsShowed.Value = value;
        }
    }
}
