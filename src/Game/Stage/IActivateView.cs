namespace Dorvimex.Game.Stage
{
    /// <summary>
    /// Shows (Activate) or hides (Inactivate) an object, animated or at once.
    /// </summary>
    public interface IActivateView
    {
        void Activate(bool isAnimation = true);

        void Inactivate(bool isAnimation = true);
    }
}
