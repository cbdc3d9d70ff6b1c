namespace Dorvimex.Game.Panels.RedClock
{
    /// <summary>
    /// Short hand angle in degrees; each step is half an hour (15 degrees).
    /// </summary>
    public enum ShortHandType
    {
        Short0,
        Short15,
        Short30,
        Short45,
        Short60,
        Short75,
        Short90,
        Short105,
        Short120,
        Short135,
        Short150,
        Short165,
        Short180,
        Short195,
        Short210,
        Short225,
        Short240,
        Short255,
        Short270,
        Short285,
        Short300,
        Short315,
        Short330,
        Short345
    }
}
