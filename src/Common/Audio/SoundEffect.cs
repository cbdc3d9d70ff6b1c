/*
 * Sound effect ids numbered 0 to 19 in declaration order. The value is used directly as a clip
 * index, so reordering them shifts which clip plays.
 */
namespace Dorvimex.Common.Audio
{
    /// <summary>
    /// Each value indexes AudioManager's clip list.
    /// </summary>
    public enum SoundEffect
    {
        Cut,
        DoorClose,
        DoorOpen,
        HacchiOpen,
        JihanButton,
        Kamome,
        Lapu2,
        Pi,
        PikoPiko,
        PikoPikoEffect,
        Piro,
        Po,
        Ponnn,
        PowerOff,
        SubSuccess,
        Success,
        Suisou,
        Switch,
        WeightNg,
        Zippo
    }
}
