/*
 * Lets a click on the lever toggle the power of AllSwitchersAModel. Later power changes become a
 * switch sound and a lever animation. At Start, if power is already on, the lever is posed without
 * animation or sound. After that, the view follows the model's value rather than the click itself.
 */
using UnityEngine;
using Zenject;
using UniRx;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class LeverPresenter : MonoBehaviour
    {
        [Inject]
        AudioManager _audioManager;

        [Inject]
        readonly AllSwitchersAModel _allSwitchersAModel;

        private LeverView _leverView;

        private void Start()
        {
            _leverView = GetComponent<LeverView>();

            InitView();

            this.GetComponent<Common.UI.Trigger>()
                .OnClick
                .Subscribe((Unit _) =>
                    {
                        if (_allSwitchersAModel.IsOn.Value)
                        {
                            _allSwitchersAModel.PowerOff();
                        }
                        else
                        {
                            _allSwitchersAModel.PowerOn();
                        }
                    }
                )
                .AddTo(gameObject);

            // Skip(1) drops the first value that reaches this subscription; InitView has already
            // set the starting pose, without sound.
            _allSwitchersAModel
                .IsOn
                .DistinctUntilChanged()
                .Skip(1)
                .Subscribe(x =>
                    {
                        _audioManager.PlaySoundEffect(SoundEffect.Switch);
                        if (x)
                        {
                            _leverView.PowerOn();
                        }
                        else
                        {
                            _leverView.PowerOff();
                        }
                    }
                )
                .AddTo(gameObject);
        }

        private void InitView()
        {
            // When power is off, the lever is left in the Animator's default state.
            if (_allSwitchersAModel.IsOn.Value)
            {
                _leverView.PowerOn(false);
            }
        }
    }

}
