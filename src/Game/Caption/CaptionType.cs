namespace Dorvimex.Game.Caption
{
    /// <summary>
    /// Caption ids; None shows no caption. The texts live in CaptionTable.
    /// </summary>
    public enum CaptionType
    {
        None,
        Caption1,
        Caption2,
        Caption3
    }
}
