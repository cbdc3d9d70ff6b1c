/*
 * On an animated activation, empties the referenced hold point and puts a silver coin in it,
 * saving both steps. A non-animated activation and any inactivation do nothing.
 */
using Dorvimex.Game.Items;
using UnityEngine;

namespace Dorvimex.Game.Stage
{
    public class ActivatorViewWithHoldItemMinus90 : MonoBehaviour, IActivateView
    {
        [SerializeField] private ItemHoldPointModel _itemHoldPointModel;

        public void Activate(bool isAnimation = true)
        {
            // The non-animated Activate used for initial setup does not change the hold point.
            if (!isAnimation) return;

            _itemHoldPointModel.ReleaseItem();
            _itemHoldPointModel.PutItem(ItemType.CoinSilver);
        }

        public void Inactivate(bool isAnimation = true)
        {
        }
    }
}
