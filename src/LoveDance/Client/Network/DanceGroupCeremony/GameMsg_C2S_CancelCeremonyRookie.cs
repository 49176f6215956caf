namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Takes the rookie mark of the ceremony off m_nRoleId.
    /// </summary>
    public class GameMsg_C2S_CancelCeremonyRookie : GameMsgBase
    {
        public uint m_nRoleId = 0;

        public GameMsg_C2S_CancelCeremonyRookie()
            : base((int)GameMsgType.MSG_C2S_CancelCeremonyRookie)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);

            return true;
        }
    }
}
