namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// The player left the studio: m_nRoleID 0 on its own, else the host that kicked it.
    /// </summary>
    public class GameMsg_S2C_QuitStudioSuc : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_S2C_QuitStudioSuc()
            : base((int)GameMsgType.MSG_S2C_QuitStudioSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitStudioSuc();
        }
    }
}
