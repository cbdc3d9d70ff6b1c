/*
 * Shows or hides the item sprite at a hold point by fading a CanvasGroup. An animated show also
 * plays a sound effect. Hiding only lowers alpha. Inactive also turns off interaction and raycast
 * blocking. ShowItem and HideItem never change those two settings, so after Inactive the point
 * stays non-clickable even when shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Dorvimex.Common.Audio;
using Zenject;

namespace Dorvimex.Game.Stage
{
    [RequireComponent(typeof(Image), typeof(CanvasGroup))]
    public class ItemHoldPointView : MonoBehaviour
    {
        [Inject] private AudioManager _audioManager;
        
        [SerializeField] private SoundEffect _soundEffect = SoundEffect.Lapu2;

        private Image _image;
        private CanvasGroup _canvasGroup;

        private Image Image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }

                return _image;
            }
        }

        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }

                return _canvasGroup;
            }
        }

        public void ShowItem(Sprite holdItemSprite, bool needsAnimation = true)
        {
            // The sprite changes at once, even while a fade from a hidden state is running.
            Image.sprite = holdItemSprite;

            if (needsAnimation)
            {
                // The sound plays only for animated shows, so initial setup is silent.
                _audioManager.PlaySoundEffect(_soundEffect);
                // Fades in over a fixed 0.3 s, matching HideItem.
                CanvasGroup.DOFade(1, 0.3f);
            }
            else
            {
                CanvasGroup.alpha = 1;
            }
        }

        public void HideItem(bool needsAnimation = true)
        {
            if (needsAnimation)
            {
                CanvasGroup.DOFade(0, 0.3f);
            }
            else
            {
                CanvasGroup.alpha = 0;
            }
        }
        
        public void Inactive(bool needsAnimation = true)
        {
            // Uses the same fade as HideItem before turning off input.
            HideItem(needsAnimation);
            CanvasGroup.interactable = false;
            CanvasGroup.blocksRaycasts = false;
        }
    }
}
