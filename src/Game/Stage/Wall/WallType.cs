namespace Dorvimex.Game.Stage.Wall
{
    /// <summary>
    /// Clockwise and consecutive: a turn adds a HorizontalDirection to the value.
    /// </summary>
    public enum WallType
    {
        North = 0,
        East = 1,
        South = 2,
        West = 3
    }
}
