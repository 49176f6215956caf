/*
 * Decodes the reward reply in wire order: title and content strings via GetPerfixString, a signed
 * 32-bit money amount, then a ushort count of RewardItemElem entries.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The game privilege was taken: the reward window's title and text, diamonds and items.
    /// </summary>
    public class GameMsg_S2C_GetRecompenstateSuc : GameMsgBase
    {
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public int m_nMoney = 0;
        public List<RewardItemElem> mListReward = new List<RewardItemElem>();

        /// <summary>
        /// Uses MSG_S2C_buyRecompenstateSuc as its message id.
        /// </summary>
        public GameMsg_S2C_GetRecompenstateSuc()
            : base((int)GameMsgType.MSG_S2C_buyRecompenstateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            // Read between the strings and the item count; moving it would shift every later
            // field.
            m_nMoney = DataIn.GetInt();
            // Cleared so a reused instance holds only this message's items.
            mListReward.Clear();
            ushort mListRewardCount = DataIn.GetUShort();
            for (int i = 0; i < mListRewardCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                mListReward.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecompenstateSuc();
        }
    }
}
