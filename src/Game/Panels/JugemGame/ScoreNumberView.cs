/*
 * Shows a counter value as a sprite and blinks it while the value is 10. At most one blink tween
 * is kept, in _tweener, and it is killed before a new one starts or when a lower value is shown.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.JugemGame
{
    public class ScoreNumberView : MonoBehaviour
    {
        [SerializeField] private List<Sprite> _spriteList;
        private Tweener _tweener;

        private Image _image;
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

        private CanvasGroup _canvasGroup;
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

        public void Show(int score)
        {
            // The score is used directly as an index into _spriteList, so values up to 10 need at
            // least 11 sprites.
            Image.sprite = _spriteList[score];

            if (score == 10)
            {
                StartAnimation();
            }
            else
            {
                StopAnimation();
            }
        }

        public void Hide()
        {
            // Disabling the Image hides it for good, because Show changes only the sprite and does
            // not enable the Image again.
            Image.enabled = false;
        }

        private void StartAnimation()
        {
            // Animation
            _tweener?.Kill();
            CanvasGroup.alpha = 0;
            // Fades 0 to 1 in 0.1 s and back again, looping without end until StopAnimation or the
            // next StartAnimation kills it.
            _tweener = CanvasGroup.DOFade(1, 0.1f).SetEase(Ease.OutQuart).SetLoops(-1, LoopType.Yoyo);
        }

        private void StopAnimation()
        {
            _tweener?.Kill();
            // Full alpha is restored, because a blink killed mid-fade would otherwise leave the
            // number partly transparent.
            CanvasGroup.alpha = 1;
        }
    }
}
