/*
 * Holds the level-up reward to show the player. LevUpRewardParam groups rewards for the reached
 * level and the next one, each split into regular and VIP items, money and bound coin, plus an
 * unlocked-function id. LevelUpRewardData keeps a single such record in a static field.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.LevelUpReward
{
    public class LevUpRewardParam
    {
        public ushort m_ThisLev = 0;
        public List<RewardItemElem> m_ThisLevReward = new List<RewardItemElem>();
        public int m_ThisLevMoney = 0;
        public int m_ThisLevBindMCoin = 0;

        public int m_ThisLevVIPMoney = 0;
        public int m_ThisLevVIPBindMCoin = 0;
        public List<RewardItemElem> m_ThisLevVIPReward = new List<RewardItemElem>();

        public ushort m_NextLev = 0;
        public List<RewardItemElem> m_NextLevReward = new List<RewardItemElem>();
        public int m_NextLevMoney = 0;
        public int m_NextLevBindMCoin = 0;

        public int m_NextLevVIPMoney = 0;
        public int m_NextLevVIPBindMCoin = 0;
        public List<RewardItemElem> m_NextLevVIPReward = new List<RewardItemElem>();

        public int m_nUnLockFunID = 0; //开启的新功能
    }

    public class LevelUpRewardData
    {
        public static LevUpRewardParam m_RewardData = null;

        public static bool m_IsLevUpEffectPlaying = false;

        /// <summary>
        /// The reward window is wanted exactly while a record is set; assigning null to
        /// m_RewardData withdraws the request.
        /// </summary>
        public static bool IsNeedShowRewardWnd
        {
            get { return m_RewardData != null; }
        }
    }
}
