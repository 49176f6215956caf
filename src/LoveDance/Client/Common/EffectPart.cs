/*
 * Effect attach points; None 0, four parts, Max 5.
 */
namespace LoveDance.Client.Common
{
    public enum EffectPart
    {
        None = 0,
        HeadLeft,
        HeadRight,
        Hand,
        Foot,
        Max,
    }
}
