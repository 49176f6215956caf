namespace LoveDance.Client.Logic.ClothEffect
{
    /// <summary>
    /// How much of a suit's handbook the role has collected, in percent.
    /// </summary>
    public class ClothEffectHandbookProgress
    {
        public uint m_SuitID = 0;
        public uint m_CompleteProgress = 0;
    }
}
