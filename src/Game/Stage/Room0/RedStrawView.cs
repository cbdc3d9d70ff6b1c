/*
 * Animates the red straw as a fixed chain of segments, each with its own Animator and CanvasGroup:
 * start, 7, chain, 8, chain, 6, chain, 2, end, then a drop. ShowRedStraw plays that chain in a
 * coroutine, and InitRedStraw shows the finished state at once. RedStrawPresenter picks one of the
 * two depending on whether the jug with red water was already placed.
 */
using System.Collections;
using UnityEngine;
using Dorvimex.Common;
using Zenject;
using Dorvimex.Common.Audio;

namespace Dorvimex.Game.Stage.Room0
{
    public class RedStrawView : MonoBehaviour
    {
        [Inject]
        AudioManager _audioManager;

        /// <summary>
        /// Animators and CanvasGroups come in pairs per segment; a segment becomes visible through
        /// its CanvasGroup alpha just before its Animator plays.
        /// </summary>
        [SerializeField]
        Animator _startAnimator;

        [SerializeField]
        Animator _num7Animator;

        [SerializeField]
        Animator _chain0Animator;

        [SerializeField]
        Animator _num8Animator;

        [SerializeField]
        Animator _chain1Animator;

        [SerializeField]
        Animator _num6Animator;

        [SerializeField]
        Animator _chain2Animator;

        [SerializeField]
        Animator _num2Animator;

        [SerializeField]
        Animator _endAnimator;

        [SerializeField]
        Animator _dropAnimator;

        [SerializeField]
        CanvasGroup _startCanvasGroup;

        [SerializeField]
        CanvasGroup _num7CanvasGroup;

        [SerializeField]
        CanvasGroup _chain0CanvasGroup;

        [SerializeField]
        CanvasGroup _num8CanvasGroup;

        [SerializeField]
        CanvasGroup _chain1CanvasGroup;

        [SerializeField]
        CanvasGroup _num6CanvasGroup;

        [SerializeField]
        CanvasGroup _chain2CanvasGroup;

        [SerializeField]
        CanvasGroup _num2CanvasGroup;

        [SerializeField]
        CanvasGroup _endCanvasGroup;

        [SerializeField]
        CanvasGroup _dropCanvasGroup;

        /// <summary>
        /// Must carry an IActivateView. The animated path activates it with true, and the restore
        /// path activates it with false.
        /// </summary>
        [SerializeField]
        GameObject _dangerBlockImage;

	/// <summary>
	/// Caption passed to the injected CaptionModel after the opening two-second pause.
	/// </summary>
	[SerializeField]
	Caption.CaptionType _captionType;

	[Inject]
	Caption.CaptionModel _captionModel;
	
        public void ShowRedStraw()
        {
            // The coroutine is started by name, so renaming StrawAnimation breaks this call
            // without a compile error.
            StartCoroutine ("StrawAnimation");
        }

        IEnumerator StrawAnimation()
	{
	    _audioManager.PlaySoundEffect (SoundEffect.HacchiOpen);
	    _dangerBlockImage.GetComponent<IActivateView>().Activate (true);
	    // A two-second gap separates the opening sound from the success sound, the caption and the
	    // first segment.
	    yield return new WaitForSeconds (2f);
	    
	    _audioManager.PlaySoundEffect (SoundEffect.Success);
	    //メッセージ表示
	    _captionModel.ShowCaption (_captionType);
	    
	    _audioManager.PlaySoundEffect (SoundEffect.Suisou);
            _startCanvasGroup.alpha = 1;
            _startAnimator.Play ("RedStrawStart@Anim", 0, 0);
            // Animator.Play takes effect on the next Animator update, so this one-frame wait lets
            // the new state become current before WaitForAnimation checks layer 0. Every segment
            // below repeats this pattern.
            yield return null;
            yield return new WaitForAnimation (_startAnimator, 0);
            _num7CanvasGroup.alpha = 1;
            _num7Animator.Play ("RedStraw7@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_num7Animator, 0);
            _chain0CanvasGroup.alpha = 1;
            // All three chain segments play the same state name, each on its own Animator.
            _chain0Animator.Play ("RedStrawChain@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_chain0Animator, 0);
            _num8CanvasGroup.alpha = 1;
            _num8Animator.Play ("RedStraw8@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_num8Animator, 0);
            _chain1CanvasGroup.alpha = 1;
            _chain1Animator.Play ("RedStrawChain@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_chain1Animator, 0);
            _num6CanvasGroup.alpha = 1;
            _num6Animator.Play ("RedStraw6@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_num6Animator, 0);
            _chain2CanvasGroup.alpha = 1;
            _chain2Animator.Play ("RedStrawChain@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_chain2Animator, 0);
            _num2CanvasGroup.alpha = 1;
            _num2Animator.Play ("RedStraw2@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_num2Animator, 0);
            _endCanvasGroup.alpha = 1;
            _endAnimator.Play ("RedStrawEnd@Anim", 0, 0);
            yield return null;
            yield return new WaitForAnimation (_endAnimator, 0);
            _dropCanvasGroup.alpha = 1;
            // Nothing waits on the drop, so the coroutine ends right after starting it.
            _dropAnimator.Play ("RedDrop@Anim", 0, 0);
        }

        /// <summary>
        /// Shows the end state without sound, caption or waiting: every segment becomes visible at
        /// once.
        /// </summary>
        public void InitRedStraw()
        {
	    _dangerBlockImage.GetComponent<IActivateView> ().Activate (false);
	    
            _startCanvasGroup.alpha = 1;                    
            _num7CanvasGroup.alpha = 1;                    
            _chain0CanvasGroup.alpha = 1;                     
            _num8CanvasGroup.alpha = 1;                    
            _chain1CanvasGroup.alpha = 1;                    
            _num6CanvasGroup.alpha = 1;                    
            _chain2CanvasGroup.alpha = 1;                    
            _num2CanvasGroup.alpha = 1;                    
            _endCanvasGroup.alpha = 1;        
            _dropCanvasGroup.alpha = 1;

            // Only the drop Animator is replayed from its start; the other segments only get their
            // alpha set.
            _dropAnimator.Play ("RedDrop@Anim", 0, 0);
        }
    }
}
