/*
 * Holds the title scene's state, starting at Title, in a reactive property that ChangeState writes
 * and presenters subscribe to.
 */
using UniRx;

namespace Dorvimex.Title
{
    /// <summary>
    /// The title scene's state.
    /// </summary>
    public class TitleModel
    {
        public ReactiveProperty<TitleState> State { get; } = new ReactiveProperty<TitleState>(TitleState.Title);

        public void ChangeState(TitleState state)
        {
            State.Value = state;
        }
    }
}
