/*
 * Holds the herbarium puzzle: four flowers each cycle through growth stages 0 to 3, and the puzzle
 * is cleared when they read 3, 1, 0, 2. GrowFlower advances one flower, and on a match it plays a
 * sound, sets IsCleared and records the clear with PanelParentModel. Awake restores a recorded
 * result, so a cleared herbarium reopens showing the solved stages.
 */
using Dorvimex.Common.Audio;
using UniRx;
using UnityEngine;
using Zenject;
using Dorvimex.Game.Panels;

namespace Dorvimex.Game.Stage.Room0
{
    public class HerbariumModel : MonoBehaviour
    {
        [Inject]
        AudioManager _audioManager;

        [Inject]
        readonly PanelParentModel _panelParentModel;
        
        readonly int _flowerNumber;
        readonly ReactiveCollection<int> _flowerGrowth;
        public ReactiveProperty<bool> IsCleared { get; }

        /// <summary>
        /// CloseしていたらClearedにしとく
        /// ClearedだったらCleared状態を復元しておく
        /// </summary>
        void Awake()
        {
            if(!_panelParentModel.ClearedList.ContainsKey (PanelType.Herbarium))
                return;

            IsCleared.Value = _panelParentModel.ClearedList [PanelType.Herbarium];

            if(IsCleared.Value)
            {
                SetCleared ();
            }
        }

        void SetCleared()
        {
            _flowerGrowth [0] = 3;
            _flowerGrowth [1] = 1;
            _flowerGrowth [2] = 0;
            _flowerGrowth [3] = 2;
        }

        /// <summary>
        /// The constructor runs before Awake, so the collection exists when SetCleared writes to
        /// it. The starting stages are 2, 1, 3, 1.
        /// </summary>
        public HerbariumModel ()
        {
            IsCleared = new ReactiveProperty<bool> (false);

            _flowerNumber = 4;
             _flowerGrowth = new ReactiveCollection<int> ();
            _flowerGrowth.Add(2);
            _flowerGrowth.Add(1);
            _flowerGrowth.Add(3);
            _flowerGrowth.Add(1);
        }

        public IReactiveCollection<int> FlowerGrowth => _flowerGrowth;

        public void GrowFlower (int flowerIndex)
        {
            // Once the puzzle is cleared, clicks change nothing.
            if(IsCleared.Value)
                return;

            // Stages wrap from _flowerNumber - 1 back to 0. With _flowerNumber 4, a flower at 3
            // becomes 0 and a flower at 1 becomes 2.
            _flowerGrowth[flowerIndex] = _flowerGrowth[flowerIndex] >= _flowerNumber - 1 ? 0 : _flowerGrowth[flowerIndex] + 1;
            Debug.Log(_flowerGrowth[0] + ", " + _flowerGrowth[1] + ", " + _flowerGrowth[2] + ", " + _flowerGrowth[3]);
            if(CheckClear ())
            {
                _audioManager.PlaySoundEffect (SoundEffect.Zippo);
                IsCleared.Value = true;
                _panelParentModel.ClearedPanel (PanelType.Herbarium);
            }
        }

        bool CheckClear()
        {
            return _flowerGrowth[0] == 3
            && _flowerGrowth[1] == 1
            && _flowerGrowth[2] == 0
            && _flowerGrowth[3] == 2;
        }
    }
}
