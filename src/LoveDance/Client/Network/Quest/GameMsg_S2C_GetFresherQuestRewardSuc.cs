/*
 * Server reply naming the fresher quest whose reward was given, as one ushort read by doDecode.
 */
namespace LoveDance.Client.Network.Quest
{
    /// <summary>
    /// The reward of a fresher quest was given.
    /// </summary>
    public class GameMsg_S2C_GetFresherQuestRewardSuc : GameMsgBase
    {
        /// <summary>
        /// Constant passed to the base constructor; it can be read without an instance.
        /// </summary>
        public const GameMsgType Type = GameMsgType.MSG_S2C_GetFresherQuestRewardSuc;

        public ushort m_nQuestID = 0;

        public GameMsg_S2C_GetFresherQuestRewardSuc()
            : base((int)Type)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherQuestRewardSuc();
        }
    }
}
