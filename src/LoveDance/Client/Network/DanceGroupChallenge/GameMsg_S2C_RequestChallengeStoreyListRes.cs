/*
 * Decodes a page of challenge stages. It reads the current page, the total stage count, then a
 * separate entry count and that many ChallengeStoreyBaseInfo records.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// A page of the challenge stages; m_nTotalCount is the number of stages there are.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeStoreyListRes : GameMsgBase
    {
        public ushort m_nCurPage = 0;
        public ushort m_nTotalCount = 0;
        public List<ChallengeStoreyBaseInfo> m_ListStoreyInfo = new List<ChallengeStoreyBaseInfo>();

        public GameMsg_S2C_RequestChallengeStoreyListRes()
            : base((int)GameMsgType.MSG_S2C_RequestChallengeStoreyListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            // The total and the entry count are read separately, so the list can be shorter than
            // m_nTotalCount: for example, a total of 25 with 10 entries on this page.
            m_nTotalCount = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            // The list is not cleared first, so decoding one instance twice appends the entries.
            for (int i = 0; i < count; i++)
            {
                ChallengeStoreyBaseInfo item = new ChallengeStoreyBaseInfo();
                item.doDecode(DataIn);
                m_ListStoreyInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeStoreyListRes();
        }
    }
}
