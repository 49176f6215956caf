/*
 * Server message for one fresher quest: its ID, a completion count and a state byte.
 */
namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// A fresher quest's progress and state (a QuestState value) changed.
    /// </summary>
    public class GameMsg_S2C_UnRewardFresherQuest : GameMsgBase
    {
        public const GameMsgType Type = GameMsgType.MSG_S2C_UnRewardFresherQuest;

        public ushort m_nQuestID = 0;
        public int nCompleteCount = 0;
        public byte m_nQuestState = 0;

        public GameMsg_S2C_UnRewardFresherQuest()
            : base((int)Type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            // The count is read as a signed int between the ushort ID and the state byte; the
            // three reads must keep this order.
            nCompleteCount = DataIn.GetInt();
            m_nQuestState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnRewardFresherQuest();
        }
    }
}
