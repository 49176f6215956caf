namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Accepts (m_bAllow) or refuses the request of m_nRoleID to join.
    /// </summary>
    public class GameMsg_C2S_ReplyRequestEnterDanceGroup : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public bool m_bAllow = false;

        public GameMsg_C2S_ReplyRequestEnterDanceGroup()
            : base((int)GameMsgType.MSG_C2S_ReplyRequestEnterDanceGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bAllow);

            return true;
        }
    }
}
