namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The lantern story of a type (a LanternFrom) has nothing to tell, with the tips key why.
    /// </summary>
    public class GameMsg_S2C_RequestLanternStoryFail : GameMsgBase
    {
        public byte m_StoryType = 0;
        public string m_strError = string.Empty;

        public GameMsg_S2C_RequestLanternStoryFail()
            : base((int)GameMsgType.MSG_S2C_RequestLanternStoryFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoryType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestLanternStoryFail();
        }
    }
}
