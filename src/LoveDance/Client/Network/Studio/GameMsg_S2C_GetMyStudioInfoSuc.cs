namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_StudioThemeID is the StudioType of the role's open studio (StudioType.None: none).
    /// </summary>
    public class GameMsg_S2C_GetMyStudioInfoSuc : GameMsgBase
    {
        public byte m_StudioThemeID = 0;

        public GameMsg_S2C_GetMyStudioInfoSuc()
            : base((int)GameMsgType.MSG_S2C_GetMyStudioInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StudioThemeID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMyStudioInfoSuc();
        }
    }
}
