using LoveDance.Client.Data.ClothEffect;

namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// A suit as the library lists it: its table row and the role's progress on it.
    /// </summary>
    public class ClothEffectSuitData
    {
        public ClothEffectSuitInfo SuitInfo = null;
        public uint m_Progress = 0;
        public ushort[] m_RainbowProcess = new ushort[ClothEffectSevenColorProgress.ColorCount];
    }
}
