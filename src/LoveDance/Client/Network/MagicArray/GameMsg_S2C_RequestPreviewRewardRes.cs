/*
 * Decodes one page of a magic array's reward preview. The reply repeats the index, level and page
 * of the request, then gives the total reward count and a counted list of RewardItemElem records.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// A page of the rewards a magic array can give at a level; m_nTotalCount counts the rewards of
    /// all pages.
    /// </summary>
    public class GameMsg_S2C_RequestPreviewRewardRes : GameMsgBase
    {
        public ushort m_nIndex = 0;
        public byte m_nLevel = 0;
        public int m_nPage = 0;
        public int m_nTotalCount = 0;
        public List<RewardItemElem> m_ListReward = new List<RewardItemElem>();

        public GameMsg_S2C_RequestPreviewRewardRes()
            : base((int)GameMsgType.MSG_S2C_RequestPreviewRewardRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nLevel = DataIn.GetByte();
            // The page and total are read as ints, unlike the ushort count that follows and limits
            // this page to 65535 entries.
            m_nPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetInt();
            // Clearing first makes a reused instance show only this page.
            m_ListReward.Clear();
            // This count is the number of rewards on this page. For example, with a total of 25
            // and 10 per page, the last page carries 5.
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ListReward.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestPreviewRewardRes();
        }
    }
}
