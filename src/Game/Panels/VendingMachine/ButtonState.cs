/*
 * Vending machine button states, PowerOff through Cleared, numbered 0 to 3.
 */
namespace Dorvimex.Game.Panels.VendingMachine
{
    public enum ButtonState
    {
        PowerOff,
        NonActive,
        Active,
        Cleared
    }
}
