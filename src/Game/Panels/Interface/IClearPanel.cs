using UniRx;

namespace Dorvimex.Game.Panels.Interface
{
    /// <summary>
    /// Implemented by every panel model.
    /// </summary>
    public interface IClearPanel
    {
        ReactiveProperty<bool> IsCleared { get; }

        void ClearPanel();
    }
}
