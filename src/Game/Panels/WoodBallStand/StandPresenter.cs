/*
 * Forwards each change of the item held on this object's ItemHoldPointModel to WoodBallStandModel
 * for slot _standIndex: None releases the slot, and any other item is put there.
 */
using System;
using UnityEngine;
using Dorvimex.Game.Stage;
using UniRx;

namespace Dorvimex.Game.Panels.WoodBallStand
{
    public class StandPresenter : MonoBehaviour
    {
        [SerializeField] private WoodBallStandModel _woodBallStandModel;
        [SerializeField] private int _standIndex;
        private ItemHoldPointModel _itemHoldPointModel;
        
        private void Start()
        {
            _itemHoldPointModel = GetComponent<ItemHoldPointModel>();

            // DistinctUntilChanged keeps the same item from being saved again.
            _itemHoldPointModel.HoldItem
                .DistinctUntilChanged()
                .Subscribe(ChangeBall);
        }

        private void ChangeBall(Items.ItemType item)
        {
            if (item == Items.ItemType.None)
            {
                _woodBallStandModel.ReleaseBall(_standIndex);
                return;
            }
            _woodBallStandModel.PutBall(item, _standIndex);
        }
    }
}
