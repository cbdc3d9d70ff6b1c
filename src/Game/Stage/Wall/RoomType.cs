/*
 * The two room kinds, RoomA and RoomB, as enum values.
 */
namespace Dorvimex.Game.Stage.Wall
{
    public enum RoomType
    {
        RoomA,
        RoomB
    }
}
