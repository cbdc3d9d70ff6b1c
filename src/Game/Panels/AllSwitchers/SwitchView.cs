/*
 * Swaps the switch image between the on and off sprites, playing a sound only when turning on.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class SwitchView : MonoBehaviour
    {
        [Inject]
        AudioManager _audioManager;

        [SerializeField] Sprite _stateOnSprite;
        [SerializeField] Sprite _stateOffSprite;
        [SerializeField] Image _image;

        /// <summary>
        /// Each call sets the sprite again, so a repeated true plays the sound again.
        /// </summary>
        public void ChangeSwitch(bool switchState)
        {
            if (switchState)
            {
                _audioManager.PlaySoundEffect(SoundEffect.Piro);
                _image.sprite = _stateOnSprite;
            }
            else
            {
                _image.sprite = _stateOffSprite;
            }
        }
    }

}
