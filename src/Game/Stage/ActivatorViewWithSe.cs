/*
 * Plays a sound effect after a delay on an animated activation. Non-animated activations and
 * inactivation stay silent.
 */
using System;
using Dorvimex.Common.Audio;
using UniRx;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Stage
{
    public class ActivatorViewWithSe : MonoBehaviour, IActivateView
    {
        [Inject] private readonly AudioManager _audioManager;

        [SerializeField] private float _delay;
        [SerializeField] private SoundEffect _soundEffect;

        public void Activate(bool isAnimation = true)
        {
            // Skipping the non-animated case keeps initial state setup silent.
            if (!isAnimation) return;
            // AddTo(this) cancels a pending timer when this component is destroyed, so the sound
            // never plays after that.
            Observable.Timer(TimeSpan.FromSeconds(_delay)).Subscribe(_ =>
            {
                _audioManager.PlaySoundEffect(_soundEffect);
            }).AddTo(this);
        }

        public void Inactivate(bool isAnimation = true)
        {
        }
    }
}
