namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Makes m_nRoleId a rookie of the ceremony in slot m_nRookieIndex (1 to 8).
    /// </summary>
    public class GameMsg_C2S_SetCeremonyRookie : GameMsgBase
    {
        public uint m_nRoleId = 0;
        public int m_nRookieIndex = 0;

        public GameMsg_C2S_SetCeremonyRookie()
            : base((int)GameMsgType.MSG_C2S_SetCeremonyRookie)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutInt(m_nRookieIndex);

            return true;
        }
    }
}
