using System;
using UniRx;

namespace Dorvimex.Common
{
    /// <summary>
    /// Something the player taps.
    /// </summary>
    public interface ITrigger
    {
        IObservable<Unit> OnClick { get; }
    }
}
