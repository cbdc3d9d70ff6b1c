/*
 * Draws a door as two canvas groups that cross-fade over 0.3 seconds and toggles an object that is
 * active while the door is open. It can also play an open or close sound through the injected
 * audio manager.
 */
using Dorvimex.Common.Audio;
using DG.Tweening;
using Zenject;
using UnityEngine;

namespace Aldatia.Cafeteria
{
    /// <summary>
    /// 扉の描画を担当するクラス
    /// </summary>
    public class DoorView : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup _closeCanvasGroup, _openCanvasGroup;
        [SerializeField]
        private GameObject _openedTrigger;
        [Inject]
        private AudioManager _audioManager;

        /// <summary>
        /// 扉を開いた時の描画
        /// </summary>
        public void OpenDoor(bool needSound = true)
        {
            // The presenter passes false when drawing the starting state, so entering the scene
            // plays no sound.
            if (needSound) _audioManager.PlaySoundEffect(SoundEffect.DoorOpen);
            // Switched back off in CloseDoor, so it is active only while the door is drawn open.
            _openedTrigger.SetActive(true);
            // The closed image fades out while the open image fades in, both over 0.3 seconds.
            _closeCanvasGroup.DOFade(0, 0.3f);
            _openCanvasGroup.DOFade(1, 0.3f);
        }

        /// <summary>
        /// 扉を閉じたときの描画
        /// </summary>
        public void CloseDoor(bool needSound = true)
        {
            if (needSound) _audioManager.PlaySoundEffect(SoundEffect.DoorClose);
            _openedTrigger.SetActive(false);
            _closeCanvasGroup.DOFade(1, 0.3f);
            _openCanvasGroup.DOFade(0, 0.3f);
        }
    }
}
