/*
 * Plays the lever's Animator states for power on, power off, or an on pose without animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using DG.Tweening;

namespace Dorvimex.Game.Panels.AllSwitchers
{
    public class LeverView : MonoBehaviour
    {
        private Animator _animator;

        private Animator Animator
        {
            get
            {
                if (_animator == null)
                {
                    _animator = GetComponent<Animator>();
                }
                return _animator;
            }
        }

        
        public void PowerOn(bool isAnimation = true) {
            if (isAnimation) {
                // Layer 0 and normalized time 0 restart the state from its beginning, even if it
                // is already playing.
                Animator.Play("Lever@PowerOn", 0, 0);
            }
            else
            {
                // The non-animated variant plays a separate state; LeverPresenter chooses it at
                // start.
                Animator.Play("Lever@PowerOnSoon", 0, 0);
            }
        }
        public void PowerOff() => Animator.Play("Lever@PowerOff", 0, 0);
    }
}
