using System.Collections.Generic;
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Logic.Lantern
{
    public static partial class LanternData
    {
        // 好友邀请、魔法星奖励
        public static int m_nFriendInviteCount = 0;
        public static List<uint> m_ListInvalidFriendID = new List<uint>();
        public static List<byte> m_GotStarRewardList = new List<byte>();

        /// <summary>
        /// The invitations the player has left today and the friends that may not be invited
        /// (already invited).
        /// </summary>
        public static void RefreshFriendInviteInfo(int inviteCount, List<uint> invalidFriendIDs)
        {
            m_nFriendInviteCount = inviteCount;
            m_ListInvalidFriendID = invalidFriendIDs;
        }

        /// <summary>
        /// The star reward rewardIndex was taken.
        /// </summary>
        public static void GetLanternStarRewardByIndex(byte rewardIndex)
        {
            if (!m_GotStarRewardList.Contains(rewardIndex))
            {
                m_GotStarRewardList.Add(rewardIndex);
            }
        }

        /// <summary>
        /// The player's lantern state on entering the lantern world.
        /// </summary>
        public static void SerializeLanternData(GameMsg_S2C_GetLanternBaseInfoResult msg)
        {
            m_CurCrystalCount = msg.m_CurCrystalCount;
            m_MaxCrystalCount = msg.m_MaxCrystalCount;
            m_CrystalCountdown = msg.m_CrystalCountdown;
            m_StarDustCount = msg.m_StarDustCount;
            m_StarDustName = msg.m_StarDustName;
            m_StarDustStroy = msg.m_StarDustStroy;
            m_StarCount = msg.m_StarCount;
            m_SweepSwitch = msg.m_SweepSwitch;
            m_SweepTicketId = msg.m_SweepTicketId;
            m_StageHelpPropList = msg.m_StageHelpPropList;
            m_PieceList = msg.m_PieceList;
            m_ListTotlePicName = msg.m_TotlePicNameList;
            RefreshMyLanternRank(msg.m_MyRank, msg.m_MyBestZone, msg.m_MyBestStage);
        }

        /// <summary>
        /// The result of the stage just played, for the score window.
        /// </summary>
        public static void SerializeStageEndData(GameMsg_S2C_LanternStageEnd msg)
        {
            m_IsSuc = msg.m_IsSuc;
            m_Star = msg.m_Star;
            m_Exp = msg.m_Exp;
            m_Money = msg.m_Money;
            m_HasEndStroy = msg.m_HasEndStroy;
            m_RewardList = msg.m_RewardList;
            m_PieceRewardList = msg.m_PieceRewardList;
            m_PlayerScore = msg.m_PlayerScore;
            m_TargetInfo = msg.m_TargetInfo;
        }
    }
}
