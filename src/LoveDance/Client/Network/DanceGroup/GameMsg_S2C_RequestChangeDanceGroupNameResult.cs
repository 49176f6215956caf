namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nResult 0: the group is named m_strNewName; 6: the name changed too lately, m_nCdTime seconds
    /// are left; else the tips number of the failure.
    /// </summary>
    public class GameMsg_S2C_RequestChangeDanceGroupNameResult : GameMsgBase
    {
        public byte m_nResult = 0;
        public string m_strNewName = string.Empty;
        public float m_nCdTime = 0;

        public GameMsg_S2C_RequestChangeDanceGroupNameResult()
            : base((int)GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_strNewName = DataIn.GetPerfixString();
            m_nCdTime = DataIn.GetFloat();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangeDanceGroupNameResult();
        }
    }
}
