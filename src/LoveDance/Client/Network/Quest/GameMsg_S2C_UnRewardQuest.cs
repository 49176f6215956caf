namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// How many quests are done and their reward not taken yet.
    /// </summary>
    public class GameMsg_S2C_UnRewardQuest : GameMsgBase
    {
        public ushort m_nQuestCount = 0;

        public GameMsg_S2C_UnRewardQuest()
            : base((int)GameMsgType.MSG_S2C_UnRewardQuest)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestCount = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnRewardQuest();
        }
    }
}
