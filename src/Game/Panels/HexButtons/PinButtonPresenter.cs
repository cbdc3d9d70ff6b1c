/*
 * Connects one pin button to the hex-button model. A click forwards this pin's index, an add of
 * this index to the order list plays a sound and fades the pin out, and the model's reset fades it
 * back in. A panel that is already cleared shows the pin as pushed at Start.
 */
using UniRx;
using UnityEngine;
using Dorvimex.Common.Audio;
using Dorvimex.Common.UI;
using Zenject;

namespace Dorvimex.Game.Panels.HexButtons
{
    public class PinButtonPresenter : MonoBehaviour
    {
        [Inject] private readonly AudioManager _audioManager = default;
        [SerializeField] private SoundEffect _soundEffect;
        /// <summary>
        /// The model comes from the inspector, while the audio manager comes from injection.
        /// </summary>
        [SerializeField] private HexButtonsModel _hexButtonsModel = default;
        [SerializeField] private int _pinIndex = default;

        private PinButtonView _pinButtonView;

        private void Start()
        {
            _pinButtonView = GetComponent<PinButtonView>();

            InitView();
            
            GetComponent<Trigger>().OnClick
                .Subscribe(_ => { _hexButtonsModel.PushPinButton(_pinIndex); });

            _hexButtonsModel.PushedPinOrderList
                .ObserveAdd()
                .Where(x => x.Value == _pinIndex)
                .Subscribe(_ =>
                {
                    _audioManager.PlaySoundEffect(_soundEffect);
                    _pinButtonView.Pushed();
                });

            _hexButtonsModel.OnReset
                .Subscribe(_ =>
                {
                    // Every pin reacts to a reset, including pins whose view is already visible.
                    _pinButtonView.Reset();
                });
        }

        private void InitView()
        {
            if (_hexButtonsModel.IsCleared.Value)
            {
                _pinButtonView.Pushed();
            }
        }
    }
}
