/*
 * Plays one-shot sound effects on one AudioSource and looping music on a second, so effects never
 * cut the music. Start switches to the normal music. Effects are found by using the SoundEffect
 * value as an index into the clip list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dorvimex.Common.Audio
{
    /// <summary>
    /// Plays sound effects and the music; the normal music starts by itself.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        [SerializeField] private AudioSource _seSource;
        [SerializeField] private AudioSource _bgmSource;

        /// <summary>
        /// Indexed by SoundEffect.
        /// </summary>
        [SerializeField] private List<AudioClip> _soundEffectClips = new List<AudioClip>();
        [SerializeField] private AudioClip _normalBgm;
        [SerializeField] private AudioClip _endingBgm;

        private void Start()
        {
            ChangeNormal();
        }

        public void PlaySoundEffect(SoundEffect soundEffect)
        {
            // The list needs an entry for every value used. For example, Zippo (19) needs at least
            // 20 clips.
            _seSource.PlayOneShot(_soundEffectClips[(int)soundEffect]);
        }

        public void ChangeEnding() => PlayBgm(_endingBgm);

        public void ChangeNormal() => PlayBgm(_normalBgm);

        /// <summary>
        /// Replaces the clip, turns on looping and restarts playback from the beginning.
        /// </summary>
        private void PlayBgm(AudioClip clip)
        {
            _bgmSource.clip = clip;
            _bgmSource.loop = true;
            _bgmSource.Play();
        }
    }
}
