namespace LoveDance.Client.Logic.Chat
{
    /// <summary>
    /// One kind of big horn (EffectInfoMgr): sending on the world channel with it uses up an item
    /// of m_HornItemID.
    /// </summary>
    public class ChatHornInfo
    {
        public int m_nHornType = 0;
        public uint m_HornItemID = 0;
    }
}
