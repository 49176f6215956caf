/*
 * Decodes the server's answer to a quest being accepted: the quest id, then its state. CreateMsg
 * returns a new empty instance to decode into.
 */
namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// A quest the player has just been given, and its state.
    /// </summary>
    public class GameMsg_S2C_AcceptQuestResult : GameMsgBase
    {
        public ushort m_nQuestID = 0;
        public byte m_nState = 0;

        public GameMsg_S2C_AcceptQuestResult()
            : base((int)GameMsgType.MSG_S2C_AcceptQuestResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The reads must follow the order the server writes: a ushort, then a byte.
            m_nQuestID = DataIn.GetUShort();
            m_nState = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptQuestResult();
        }
    }
}
