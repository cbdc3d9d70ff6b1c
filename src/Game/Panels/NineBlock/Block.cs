namespace Dorvimex.Game.Panels.NineBlock
{
    /// <summary>
    /// Block0 to Block8 index BlockSpriteData.spriteList; None is the empty slot.
    /// </summary>
    public enum Block
    {
        Block0,
        Block1,
        Block2,
        Block3,
        Block4,
        Block5,
        Block6,
        Block7,
        Block8,
        None
    }
}
