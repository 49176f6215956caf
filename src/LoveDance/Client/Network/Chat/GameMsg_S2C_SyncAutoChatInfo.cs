namespace LoveDance.Client.Network.Chat
{
    /// <summary>
    /// The seconds between two automatic speeches, and before the next one is done.
    /// </summary>
    public class GameMsg_S2C_SyncAutoChatInfo : GameMsgBase
    {
        public int m_nAutoSpeechSendSpace = 0;
        public int m_nAutoSpeechDoneSpace = 0;

        public GameMsg_S2C_SyncAutoChatInfo()
            : base((int)GameMsgType.MSG_S2C_SyncAutoChatInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAutoSpeechSendSpace = DataIn.GetInt();
            m_nAutoSpeechDoneSpace = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncAutoChatInfo();
        }
    }
}
