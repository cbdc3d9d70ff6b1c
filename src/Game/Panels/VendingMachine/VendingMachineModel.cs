/*
 * Runs the vending-machine puzzle: 18 buttons, each with a ButtonState, of which three must be
 * pushed in one order. Pushes count only on NonActive buttons; the third push starts a 0.5 s timer
 * that either clears the panel or fires OnReset and returns the pushed buttons to NonActive. Views
 * follow through ButtonStateList replacements and OnReset.
 */
using System;
using Dorvimex.Game.Items;
using UnityEngine;
using UniRx;
using DG.Tweening;
using Dorvimex.Game.Panels.Interface;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class VendingMachineModel : MonoBehaviour, IClearPanel
    {
        private readonly Subject<Unit> _subject = new Subject<Unit>();
        public IObservable<Unit> OnReset => _subject;
        private readonly int _buttonNumber = 18;
        public ReactiveCollection<ButtonState> ButtonStateList { get; } = new ReactiveCollection<ButtonState>();
        public ReactiveCollection<int> PushedIndexList { get; } = new ReactiveCollection<int>();
        public ReactiveProperty<bool> IsCleared { get; } = new ReactiveProperty<bool>(false);
        private readonly int _correctButtonsCount = 3;
        /// <summary>
        /// Filled in Awake so BottlePresenter.Start can already index the list.
        /// </summary>
        private void Awake()
        {
            InitButtonState();
        }

        private void InitButtonState()
        {
            ButtonState state = ButtonState.PowerOff;

            // Buttons start lit only if the coin slot's save holds CoinGold; otherwise all 18
            // start PowerOff and PushButton rejects them.
            if (ES3.KeyExists("ItemHoldPointModelWallNorthCoin") &&
                ES3.Load<ItemType>("ItemHoldPointModelWallNorthCoin") == ItemType.CoinGold)
            {
                state = ButtonState.NonActive;
            }

            for (int i = 0; i < _buttonNumber; i++)
            {
                ButtonStateList.Add(state);
            }
        }

        public void PushButton(int index)
        {
            if (IsCleared.Value) return;
            if (ButtonStateList[index] != ButtonState.NonActive) return;
            // Also blocks further pushes during the 0.5 s wait, while three indexes are still
            // listed.
            if (PushedIndexList.Count == _correctButtonsCount) return;
            
            ButtonStateList[index] = ButtonState.Active;
            PushedIndexList.Add(index);
            
            if (PushedIndexList.Count == _correctButtonsCount)
            {
                PushedLastButton();
            }
        }

        private void PushedLastButton()
        {
            // Example: pushes 4, 14, 6 clear the panel; 4, 6, 14 reset it. Both timers are tied to
            // this component and end with it.
            if (CheckList())
            {
                Observable.Timer(TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        ClearPanel();
                    })
                    .AddTo(this);
            }
            else
            {
                Observable.Timer(TimeSpan.FromSeconds(0.5))
                    .Subscribe(_ =>
                    {
                        // OnReset fires before the states are restored, so bottles first restart
                        // their blink and the pushed three then get NonActive replacements.
                        _subject.OnNext(Unit.Default);
                        
                        ResetCollection();
                    })
                    .AddTo(this);
            }
        }

        private void ResetCollection()
        {
            // Walks backwards so RemoveAt never shifts an index not yet visited.
            for (var i = PushedIndexList.Count - 1; i >= 0; i--)
            {
                ButtonStateList[PushedIndexList[i]] = ButtonState.NonActive;
                PushedIndexList.RemoveAt(i);
            }
        }
        
        private bool CheckList()
        {
            if (PushedIndexList[0] == 4 &&
                PushedIndexList[1] == 14 &&
                PushedIndexList[2] == 6)
            {
                return true;
            }
            return false;
        }
        
        public void ClearPanel()
        {
            IsCleared.Value = true;
            for (int i = 0; i < _buttonNumber; i++) //Clearedに変更
            {
                // Each replacement raises ObserveReplace, turning every bottle to its cleared
                // look.
                ButtonStateList[i] = ButtonState.Cleared;
            }
        }
    }
}
