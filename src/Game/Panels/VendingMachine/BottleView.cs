/*
 * Shows a bottle's state with three stacked CanvasGroups (non-active, active, cleared), setting
 * their alpha and running a looping fade for the non-active and cleared looks. Each ChangeTo
 * method zeroes the layers it does not show.
 */
using DG.Tweening;
using Zenject;
using UnityEngine;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Panels.VendingMachine
{
    public class BottleView : MonoBehaviour
    {
        [Inject] private AudioManager _audioManager;
        [SerializeField] private CanvasGroup _nonActCanvasGroup;
        [SerializeField] private CanvasGroup _actCanvasGroup;
        [SerializeField] private CanvasGroup _clearedCanvasGroup;

        private Tweener _nonTweener;
        private Tweener _clearedTweener;
        
        public void ChangeToPowerOff()
        {
            _nonActCanvasGroup.alpha = 0;
            _actCanvasGroup.alpha = 0;
            _clearedCanvasGroup.alpha = 0;

        }
        
        public void ChangeToNonActive()
        {
            
            // Old tweens are killed first so two loops never drive the same alpha.
            _clearedTweener?.Kill();
            _nonTweener?.Kill();
            _actCanvasGroup.alpha = 0;
            _clearedCanvasGroup.alpha = 0;
            _nonActCanvasGroup.alpha = 0;
            
            // Loops forever, fading 0 to 1 over 0.6 s and back.
            _nonTweener = _nonActCanvasGroup.DOFade(1, 0.6f)
                .SetLoops(-1, LoopType.Yoyo);
        }
        
        public void ChangeToActive()
        {
            _nonTweener?.Kill();
            _clearedTweener?.Kill();
            
            // The button sound plays each time a bottle becomes active.
            _audioManager.PlaySoundEffect(SoundEffect.JihanButton);
            _nonActCanvasGroup.alpha = 0;
            _actCanvasGroup.alpha = 1;
            _clearedCanvasGroup.alpha = 0;
        }
        
        public void ChangeToCleared(int index)
        {
            _nonTweener?.Kill();
            
            _nonActCanvasGroup.alpha = 0;
            _actCanvasGroup.alpha = 0;
            _clearedCanvasGroup.alpha = 0;

            // Index 8 waits 8 % 6 * 0.1 = 0.2 s, so indexes six apart start their 0.3 s loops in
            // step.
            _clearedTweener = _clearedCanvasGroup.DOFade(1, 0.3f)
                .SetDelay(index % 6 * 0.1f)
                .SetLoops(-1, LoopType.Yoyo);
        }
    }
}
