/*
 * Decodes the player's invitation code, the number of invitees as a signed int, and the recruit
 * reward steps. The list is cleared before filling, so decoding again replaces it.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Activity;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The player's invitation code, how many players it brought, and the reward steps.
    /// </summary>
    public class GameMsg_S2C_GetInvitationInviterInfoSuc : GameMsgBase
    {
        public string m_strInvitationCode = string.Empty;
        public int m_nInviteeCount = 0;
        public List<RecruitRewardInfo> m_ListRewardInfo = new List<RecruitRewardInfo>();

        public GameMsg_S2C_GetInvitationInviterInfoSuc()
            : base((int)GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strInvitationCode = DataIn.GetPerfixString();
            m_nInviteeCount = DataIn.GetInt();
            m_ListRewardInfo.Clear();
            // The ushort count is followed by that many RecruitRewardInfo entries, each of which
            // decodes itself. A count of zero gives an empty list.
            ushort listRewardInfoCount = DataIn.GetUShort();
            for (int i = 0; i < listRewardInfoCount; i++)
            {
                RecruitRewardInfo item = new RecruitRewardInfo();
                item.doDecode(DataIn);
                m_ListRewardInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterInfoSuc();
        }
    }
}
