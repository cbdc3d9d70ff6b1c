/*
 * Moves a deer button vertically to match a height level from 0 to 2, either with a sound and a
 * 0.4 s tween or instantly. Both paths use the same mapping from level to local Y.
 */
using DG.Tweening;
using Dorvimex.Common.Audio;
using UnityEngine;
using Zenject;

namespace Dorvimex.Game.Panels.DeerHeight
{
    public class DeerButtonView : MonoBehaviour
    {
        [Inject] private AudioManager _audioManager;
        [SerializeField] private SoundEffect _soundEffect;

        private RectTransform _rectTransform;
        private RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }

        public void MoveAnimationButton(int buttonHeight)
        {
            _audioManager.PlaySoundEffect(_soundEffect);
            // The mapping gives y = 16 * level - 30, so level 0 goes to -30, level 1 to -14 and
            // level 2 to 2.
            RectTransform.DOLocalMoveY(16 * buttonHeight - 30, 0.4f);
        }

        public void MoveButton(int buttonHeight)
        {
            var position = RectTransform.localPosition;
            // Only Y is changed; the button keeps its local X and Z.
            position.y = 16 * buttonHeight - 30;
            RectTransform.localPosition = position;
        }
    }
}
