namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// Whether the live room's dancers wear the default clothes now; an error key when it could
    /// not be changed.
    /// </summary>
    public class GameMsg_S2C_SetDefaultClothStateRes : GameMsgBase
    {
        public string m_strError = string.Empty;
        public bool m_bUseDefaultCloth = false;

        public GameMsg_S2C_SetDefaultClothStateRes()
            : base((int)GameMsgType.MSG_S2C_SetDefaultClothStateRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_bUseDefaultCloth = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetDefaultClothStateRes();
        }
    }
}
