namespace Dorvimex.Game
{
    /// <summary>
    /// A value before and after a change.
    /// </summary>
    public class ValueChange<TOld, TNew>
    {
        public TOld OldValue { get; }
        public TNew NewValue { get; }

        public ValueChange(TOld oldValue, TNew newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
