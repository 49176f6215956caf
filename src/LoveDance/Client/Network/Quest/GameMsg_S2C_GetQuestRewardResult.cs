/*
 * Server reply to a reward claim: one result byte, then the quest ID as a ushort.
 */
namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// The answer to GameMsg_C2S_GetReward; m_nResult is a QuestResultType value.
    /// </summary>
    public class GameMsg_S2C_GetQuestRewardResult : GameMsgBase
    {
        public byte m_nResult = 0;
        public ushort m_nQuestID = 0;

        public GameMsg_S2C_GetQuestRewardResult()
            : base((int)GameMsgType.MSG_S2C_GetQuestRewardResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reads must stay in this order, since each takes the next bytes of the buffer.
            m_nResult = DataIn.GetByte();
            m_nQuestID = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetQuestRewardResult();
        }
    }
}
