/*
 * Shows one flower of the herbarium puzzle, chosen by _flowerIndex. Start sets the sprite for the
 * stored growth stage, and a click asks HerbariumModel to grow that flower. Each replacement at
 * that index plays a sound and swaps in the new stage's sprite.
 */
using UnityEngine;
using Zenject;
using UniRx;
using Dorvimex.Common.Audio;
using Dorvimex.Game.Items;

namespace Dorvimex.Game.Stage.Room0
{
    public class FlowerPresenter : MonoBehaviour
    {
        [Inject]
        AudioManager _audioManager;

        [SerializeField]
        int _flowerIndex;

        [SerializeField]
        HerbariumModel _herbariumModel;

        [SerializeField]
        FlowerSpriteData _flowerSpriteData;

        FlowerView _flowerView;

        void Start()
        {
            _flowerView = GetComponent<FlowerView>();
            InitView();
            
            GetComponent<StageTrigger>().OnClick
            .Subscribe(_ =>
            {
                _herbariumModel.GrowFlower (_flowerIndex);
            });

            _herbariumModel.FlowerGrowth.ObserveReplace ()
            .Where (x => x.Index == _flowerIndex)
            .Subscribe (x => 
            {
                _audioManager.PlaySoundEffect (SoundEffect.Ponnn);
                // The growth value indexes flowerSpriteList directly, so the list needs entries
                // for stages 0 to 3.
                _flowerView.ChangeFlowerSprite (_flowerSpriteData.flowerSpriteList [x.NewValue]);
            });
        }

        void InitView()
        {
            var growthIndex = _herbariumModel.FlowerGrowth[_flowerIndex];
            _flowerView.ChangeFlowerSprite(_flowerSpriteData.flowerSpriteList[growthIndex]);
        }
    }
}
