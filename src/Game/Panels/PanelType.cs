/*
 * Panel ids. None is value 0, and the rest follow in declaration order from 1 to 16.
 */
namespace Dorvimex.Game.Panels
{
    public enum PanelType
    {
        None,
        Herbarium,
        NineBlock,
        RedClock,
        SymbolButtons,
        DeerHeight,
        WoodBallStand,
        AllSwitchersA,
        AllSwitchersB,
        PlayingCards,
        JugemGame,
        VendingMachine,
        HexButtons,
        BodyScale,
        BlueBook,
        Drawer,
        NamePlate
    }
}
