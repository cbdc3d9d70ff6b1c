/*
 * Activates the IActivateView on this GameObject while the serialized hold point holds the wooden
 * chair, and inactivates it for any other item. It reacts to the held item's value at subscription
 * and to each later change.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using UniRx;
using Dorvimex.Game.Items;

namespace Dorvimex.Game.Stage.Room0
{
    public class ClockReachCheckPresenter : MonoBehaviour
    {
        IActivateView _activateView;

        [LabelText("椅子のItemHoldPointModel")]
        [SerializeField]
        ItemHoldPointModel _itemHoldPointModel;

        void Start()
        {
            _activateView = GetComponent<IActivateView>();

            _itemHoldPointModel.HoldItem
            .DistinctUntilChanged()
            .Subscribe(x =>
            {
                if(x == ItemType.WoodChair)
                {
                    _activateView.Activate(false);
                    return;
                }

                _activateView.Inactivate(false);
            });
        }
    }
}
