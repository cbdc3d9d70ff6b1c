/*
 * Tracks whether a modal shows its back side: Reverse flips IsBack on each call, and ResetBack
 * returns it to false.
 */
using UnityEngine;
using UniRx;
using Zenject;

namespace Dorvimex.Game.Items.Modal
{
    public class ModalModel : MonoBehaviour
    {
        public ReactiveProperty<bool> IsBack { get; } = new ReactiveProperty<bool>(false);

        public void Reverse()
        {
            Debug.Log("裏返す");
            IsBack.Value = !IsBack.Value;
        }
        public void ResetBack()
        {
            IsBack.Value = false;
        }
    }
}
