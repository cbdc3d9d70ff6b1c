/*
 * Three JugemGame variants, GameA to GameC, numbered 0 to 2.
 */
namespace Dorvimex.Game.Panels.JugemGame
{
    public enum JugemGameType
    {
        GameA,
        GameB,
        GameC
    }
}
