namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// A suit of cloth effects (a row of res/Data/ClothEffectSuit.txt) as the library shows it.
    /// </summary>
    public class ClothEffectSuitInfo
    {
        public uint m_SuitID = 0;
        public string m_strName = string.Empty;
        public string m_strDesc = string.Empty;
        public string m_strIcon = string.Empty;
        public string m_strPreviewTex = string.Empty;

        public uint ID
        {
            get { return m_SuitID; }
        }
    }
}
