/*
 * Item ids. None means no item, as when ShowedItem closes the modal.
 */
namespace Dorvimex.Game.Items
{
    public enum ItemType
    {
        None,
        Human,
        Yarn,
        ShortHand,
        MinuteHand,
        HeartCard10,
        HeartCard11,
        HeartCard12,
        HeartCard13,
        CoinGold,
        CoinSilver,
        JugWithRedWater,
        WoodChair,
        BlueBall,
        GreenBall,
        PurpleBall,
        RedBall,
        WhiteBall,
        YellowBall
    }
}
