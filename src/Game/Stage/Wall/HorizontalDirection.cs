namespace Dorvimex.Game.Stage.Wall
{
    /// <summary>
    /// The sign picks the side.
    /// </summary>
    public enum HorizontalDirection
    {
        Left = -1,
        Right = 1
    }
}
