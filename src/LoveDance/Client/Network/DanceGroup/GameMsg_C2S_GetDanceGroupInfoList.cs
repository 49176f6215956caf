namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A page of the hall's group list: m_nCount groups from the one-based m_nBeginIndex.
    /// </summary>
    public class GameMsg_C2S_GetDanceGroupInfoList : GameMsgBase
    {
        public uint m_nBeginIndex = 0;
        public ushort m_nCount = 0;

        public GameMsg_C2S_GetDanceGroupInfoList()
            : base((int)GameMsgType.MSG_C2S_GetDanceGroupInfoList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBeginIndex);
            DataOut.PutUShort(m_nCount);

            return true;
        }
    }
}
