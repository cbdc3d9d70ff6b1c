/*
 * Forwards each click of the Button on the same object to OnClick, so listeners depend only on
 * ITrigger. The relay starts in Start, so clicks made before Start are not forwarded.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Common.UI
{
    /// <summary>
    /// Relays every click of its Button.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class Trigger : MonoBehaviour, ITrigger
    {
        private readonly Subject<Unit> _subject = new Subject<Unit>();
        public IObservable<Unit> OnClick => _subject;

        private void Start()
        {
            // Tying the subscription to the gameObject ends it when the object is destroyed.
            GetComponent<Button>().OnClickAsObservable().Subscribe(a =>
            {
                _subject.OnNext(a);
            }).AddTo(gameObject);
        }
    }
}
