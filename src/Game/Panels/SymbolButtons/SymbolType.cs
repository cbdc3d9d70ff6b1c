/*
 * Four symbol kinds, Triangle through Circle, numbered 0 to 3.
 */
namespace Dorvimex.Game.Panels.SymbolButtons
{
    public enum SymbolType
    {
        Triangle,
        Square,
        Diamond,
        Circle
    }
}
