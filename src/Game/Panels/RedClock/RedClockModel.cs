/*
 * Holds the red clock state: which hands are placed, whether the minute hand points up, the short
 * hand's step, and a latched IsCleared. Placing a hand is saved with ES3 and restored in Awake.
 * Stepping and setting do nothing until both hands are held, or once the panel is cleared. Each
 * step flips the minute hand and moves the short hand one position, wrapping between Short0 and
 * Short345.
 */
using Dorvimex.Common.Audio;
using Dorvimex.Game.Panels.Interface;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.RedClock
{
    public class RedClockModel : MonoBehaviour, IClearPanel
    {
        public ReactiveProperty<bool> IsCleared { get; } = new(false);
        public ReactiveProperty<bool> IsHoldMinuteHand { get; } = new(false);
        public ReactiveProperty<bool> IsHoldShortHand { get; } = new(false);
        public ReactiveProperty<bool> IsUpwardMinuteHand { get; } = new(true);
        public ReactiveProperty<ShortHandType> CurrentShortHand { get; } = new(ShortHandType.Short0);

        [Inject] private AudioManager _audioManager;

        [SerializeField] private SoundEffect _soundEffect;

        /// <summary>
        /// Loading in Awake puts saved flags in place before presenters read them in Start; a
        /// missing key leaves the false default.
        /// </summary>
        private void Awake()
        {
            if (ES3.KeyExists("RedClockModelIsHoldMinuteHand"))
            {
                IsHoldMinuteHand.Value = ES3.Load<bool>("RedClockModelIsHoldMinuteHand");
            }
            if (ES3.KeyExists("RedClockModelIsHoldShortHand"))
            {
                IsHoldShortHand.Value = ES3.Load<bool>("RedClockModelIsHoldShortHand");
            }
        }

        public void UpClock()
        {
            if(IsCleared.Value ||  !IsHoldShortHand.Value || !IsHoldMinuteHand.Value) return;

            _audioManager.PlaySoundEffect(_soundEffect);

            // Every step toggles the minute hand, so two steps in either direction bring it back
            // while the short hand moves two positions.
            IsUpwardMinuteHand.Value = !IsUpwardMinuteHand.Value;

            if(CurrentShortHand.Value == ShortHandType.Short345)
            {
                CurrentShortHand.Value = ShortHandType.Short0;
            }
            else
            {
                CurrentShortHand.Value++;
            }
        }

        public void DownClock()
        {
            if (IsCleared.Value ||!IsHoldShortHand.Value || !IsHoldMinuteHand.Value) return;

            _audioManager.PlaySoundEffect(_soundEffect);

            IsUpwardMinuteHand.Value = !IsUpwardMinuteHand.Value;
            
            if(CurrentShortHand.Value == ShortHandType.Short0)
            {
                CurrentShortHand.Value = ShortHandType.Short345;
            }
            else
            {
                CurrentShortHand.Value--;
            }
        }

        public void OnClickSet()
        {
            if(IsCleared.Value ||  !IsHoldShortHand.Value || !IsHoldMinuteHand.Value) return;

            _audioManager.PlaySoundEffect(_soundEffect);

            if (CheckClear())
            {
                ClearPanel();
                }
            }

        /// <summary>
        /// クリア判定シンプル
        /// </summary>
        private bool CheckClear()
        {
            // Solved only when the short hand is at Short285 and the minute hand is not upward.
            if(CurrentShortHand.Value == ShortHandType.Short285 && !IsUpwardMinuteHand.Value)
            {
                return true;
            }
            
            return false;
        }

        public void SetShortHand()
        {
            if(IsHoldShortHand.Value) return;

            IsHoldShortHand.Value = true;

            // This model saves only the two hold flags; the clock position is not saved here.
            ES3.Save("RedClockModelIsHoldShortHand", IsHoldShortHand.Value);
        }

        public void SetMinuteHand()
        {
            if (IsHoldMinuteHand.Value) return;
            
            IsHoldMinuteHand.Value = true;

            ES3.Save("RedClockModelIsHoldMinuteHand", IsHoldMinuteHand.Value);
        }

        public void ClearPanel()
        {
            IsCleared.Value = true;
        }
    }
}
