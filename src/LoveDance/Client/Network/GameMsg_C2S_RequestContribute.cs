namespace LoveDance.Client.Network
{
    /// <summary>
    /// The amounts of the three group resources the role gives to its dance group.
    /// </summary>
    public class GameMsg_C2S_RequestContribute : GameMsgBase
    {
        public uint m_nResACount = 0;
        public uint m_nResBCount = 0;
        public uint m_nResCCount = 0;

        public GameMsg_C2S_RequestContribute()
            : base((int)GameMsgType.MSG_C2S_RequestContribute)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResACount);
            DataOut.PutUInt(m_nResBCount);
            DataOut.PutUInt(m_nResCCount);

            return true;
        }
    }
}
