using UnityEngine;

namespace Dorvimex.Common
{
    /// <summary>
    /// Waits until the animator's current state on the layer has played to its end.
    /// </summary>
    public class WaitForAnimation : CustomYieldInstruction
    {
        private readonly Animator _animator;
        private readonly int _layer;

        public WaitForAnimation(Animator animator, int layer)
        {
            _animator = animator;
            _layer = layer;
        }

        public override bool keepWaiting => _animator.GetCurrentAnimatorStateInfo(_layer).normalizedTime < 1;
    }
}
