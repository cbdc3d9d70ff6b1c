/*
 * Checks the order in which seven pin buttons are pressed. Each new pin index is appended to
 * PushedPinOrderList, and presenters react to the add events. A full list is compared with one
 * fixed order: a match clears the panel, and a mismatch waits 0.5 s, then fires OnReset and
 * empties the list.
 */
using System;
using System.Linq;
using UniRx;
using UnityEngine;
using Dorvimex.Game.Panels.Interface;

namespace Dorvimex.Game.Panels.HexButtons
{
    public class HexButtonsModel : MonoBehaviour, IClearPanel
    {
        private readonly int _pinButtonsCount = 7;
        public ReactiveProperty<bool> IsCleared { get; } = new ReactiveProperty<bool>(false);

        // 解除のリセットイベントはここから
        public IObservable<Unit> OnReset => _subject;
        private readonly Subject<Unit> _subject = new Subject<Unit>();
        public ReactiveCollection<int> PushedPinOrderList { get; } = new ReactiveCollection<int>();

        public void PushPinButton(int pinIndex)
        {
            if (IsCleared.Value) return;
            // 押したか判定 Containsメソッドで分類可能
            if (PushedPinOrderList.Contains(pinIndex)) return;

            PushedPinOrderList.Add(pinIndex);
            // The order is judged only once exactly seven distinct pins have been pressed.
            if (PushedPinOrderList.Count == _pinButtonsCount)
            {
                PushedLastPinButton();
            }
        }

        private void PushedLastPinButton()
        {
            if (CheckList())
            {
                ClearPanel();
            }
            else
            {
                // OnReset fires before the list is emptied, so views fade back in while the wrong
                // order is still in the list; AddTo(this) ties the timer to this component's
                // lifetime.
                Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe(_ =>
                {
                    _subject.OnNext(Unit.Default);
                    ResetCollection();
                }).AddTo(this);
            }
        }

        private bool CheckList()
        {
            // The only accepted order is 4, 3, 1, 0, 2, 5, 6.
            if (PushedPinOrderList[0] == 4 &&
                PushedPinOrderList[1] == 3 &&
                PushedPinOrderList[2] == 1 &&
                PushedPinOrderList[3] == 0 &&
                PushedPinOrderList[4] == 2 &&
                PushedPinOrderList[5] == 5 &&
                PushedPinOrderList[6] == 6) return true;
            else return false;
        }

        private void ResetCollection()
        {
            // Removes entries one at a time from the end, which raises a remove event for each
            // entry without shifting the remaining indices.
            for (var i = PushedPinOrderList.Count - 1; i >= 0; i--)
            {
                PushedPinOrderList.RemoveAt(i);
            }
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
