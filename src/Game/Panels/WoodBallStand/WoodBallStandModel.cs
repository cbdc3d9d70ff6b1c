/*
 * Keeps the six items on the wood ball stand, saving the list to ES3 on each change, and clears
 * the panel once the stands hold the balls in one fixed order. StandPresenter calls PutBall and
 * ReleaseBall, and SmallWoodBallStandPresenter reads the same save key.
 */
using System.Collections.Generic;
using Dorvimex.Game.Items;
using Dorvimex.Game.Panels.Interface;
using UnityEngine;
using UniRx;

namespace Dorvimex.Game.Panels.WoodBallStand
{
    [RequireComponent(typeof(PanelView))]
    public class WoodBallStandModel : MonoBehaviour, IClearPanel
    {
        private List<ItemType> _holdBallList;
        public ReactiveProperty<bool> IsCleared { get; }

        public WoodBallStandModel()
        {
            IsCleared = new ReactiveProperty<bool>(false);
            // Default layout used when no save exists: only slot 2 holds a ball.
            _holdBallList = new List<ItemType>
            {
                ItemType.None,
                ItemType.None,
                ItemType.YellowBall,
                ItemType.None,
                ItemType.None,
                ItemType.None
            };
        }

        private void Awake()
        {
            // Either branch leaves the key present after Awake, so readers of the save find a
            // list.
            if (ES3.KeyExists("WoodBallStandModel_ItemList"))
            {
                _holdBallList = ES3.Load<List<ItemType>>("WoodBallStandModel_ItemList");
            }
            else
            {
                ES3.Save("WoodBallStandModel_ItemList", _holdBallList);
            }
        }
        
        public void PutBall(ItemType item, int standIndex)
        {
            _holdBallList[standIndex] = item;
            ES3.Save("WoodBallStandModel_ItemList", _holdBallList);

            // Saving still happens after clearing; only the check is skipped, and nothing here
            // sets IsCleared back to false.
            if (IsCleared.Value) return;
            if (CheckClear())
            {
                ClearPanel();
            }
        }
        
        public void ReleaseBall(int standIndex)
        {
            _holdBallList[standIndex] = ItemType.None;
            ES3.Save("WoodBallStandModel_ItemList", _holdBallList);
        }

        private bool CheckClear()
        {
            // Slots 0 to 5 must hold blue, green, purple, red, white and yellow, so the default
            // yellow at slot 2 has to move to slot 5.
            if (_holdBallList[0] == ItemType.BlueBall &&
                _holdBallList[1] == ItemType.GreenBall && 
                _holdBallList[2] == ItemType.PurpleBall && 
                _holdBallList[3] == ItemType.RedBall && 
                _holdBallList[4] == ItemType.WhiteBall && 
                _holdBallList[5] == ItemType.YellowBall)
            {
                return true;
            }
            return false;
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
