namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// How much of each seven-colour colour (Red to Purple) of a suit the role has collected, in
    /// percent.
    /// </summary>
    public class ClothEffectSevenColorProgress
    {
        public const int ColorCount = 7;

        public uint m_SuitID = 0;
        public ushort[] m_ColorProgress = new ushort[ColorCount];
    }
}
