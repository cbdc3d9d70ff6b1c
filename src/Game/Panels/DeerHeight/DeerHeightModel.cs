/*
 * Holds the deer-height puzzle: four buttons whose heights sweep back and forth between 0 and 2 on
 * each click. A parallel list stores each button's direction, and a fixed target pattern clears
 * the panel. Presenters watch ButtonHeightList for replace events and IsCleared for the solved
 * state.
 */
using System.Collections.Generic;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;

namespace Dorvimex.Game.Panels.DeerHeight
{
    public class DeerHeightModel : MonoBehaviour, IClearPanel
    {
        public ReactiveProperty<bool> IsCleared { get; }
        public ReactiveCollection<int> ButtonHeightList { get; }

        /// <summary>
        /// Entries follow ButtonHeightList by index: true means the next click raises that button,
        /// false means it lowers it.
        /// </summary>
        private readonly List<bool> _buttonUpwardList;
        public void OnClick(int buttonIndex)
        {
            // Once the panel is cleared, clicks no longer change any height.
            if (IsCleared.Value) return;

            // ボタンを上げる
            if (_buttonUpwardList[buttonIndex])
            {
                // Assigning through the collection's indexer raises a replace event, which is what
                // moves the matching button view.
                ButtonHeightList[buttonIndex]++;
                // 最大値になったら，反転させる
                if (ButtonHeightList[buttonIndex] == 2)
                {
                    _buttonUpwardList[buttonIndex] = false;
                }
            }
            // ボタンを下げる
            else
            {
                // Example, from the start state of 1 going up: clicks give 2 (direction turns
                // down), then 1, then 0 (direction turns up), then 1 again.
                ButtonHeightList[buttonIndex]--;
                if (ButtonHeightList[buttonIndex] == 0)
                {
                    _buttonUpwardList[buttonIndex] = true;
                }
            }

            if (CheckClear())
            {
                ClearPanel();
            }
        }

        private bool CheckClear()
        {
            // The only clearing pattern is heights 1, 2, 1, 0 for buttons 0 to 3.
            if (ButtonHeightList[0] == 1 &&
                ButtonHeightList[1] == 2 &&
                ButtonHeightList[2] == 1 &&
                ButtonHeightList[3] == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public DeerHeightModel()
        {
            IsCleared = new ReactiveProperty<bool>(false);
            ButtonHeightList = new ReactiveCollection<int>();
            // Every button starts at height 1 and moving up, and both lists hold exactly four
            // entries, which CheckClear's fixed indices depend on.
            ButtonHeightList.Add(1);
            ButtonHeightList.Add(1);
            ButtonHeightList.Add(1);
            ButtonHeightList.Add(1);
            _buttonUpwardList = new List<bool>();
            _buttonUpwardList.Add(true);
            _buttonUpwardList.Add(true);
            _buttonUpwardList.Add(true);
            _buttonUpwardList.Add(true);
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
