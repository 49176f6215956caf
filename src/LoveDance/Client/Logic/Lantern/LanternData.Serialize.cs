using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Logic.Lantern
{
    public static partial class LanternData
    {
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
