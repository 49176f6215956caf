/*
 * Two dance moods, Happy (0) and Upset (1) by default numbering.
 */
namespace LoveDance.Client.Network
{
    public enum PetDanceMood
    {
        Happy,
        Upset,
    }
}
