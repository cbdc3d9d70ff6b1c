/*
 * Hint dialog states Pre, Hint and Answer, numbered 0 to 2.
 */
namespace Dorvimex.Dialog.Hint
{
    public enum HintState
    {
        Pre,
        Hint,
        Answer
    }
}
