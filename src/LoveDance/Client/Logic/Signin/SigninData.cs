using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SignIn;

namespace LoveDance.Client.Logic.Signin
{
    /// <summary>
    /// The sign-in board of the current month as the server sent it last (SigninLogic).
    /// </summary>
    public static class SigninData
    {
        public static List<SigninParam> m_SigninParamList = new List<SigninParam>();
        /// <summary>
        /// The days of the month on the board.
        /// </summary>
        public static uint Days = 0;
        /// <summary>
        /// The days signed so far.
        /// </summary>
        public static uint AlreadySigned = 0;
        public static DateTime m_CurTime = DateTime.Now;
        public static string m_HelpText = string.Empty;

        /// <summary>
        /// Replaces the board; each day's reward type is worked out from its reward.
        /// </summary>
        public static void SerializeSigninData(List<SigninParam> days, uint dayCount, uint alreadySigned, DateTime curTime, string helpText)
        {
            m_SigninParamList = days;
            Days = dayCount;
            AlreadySigned = alreadySigned;
            m_CurTime = curTime;
            m_HelpText = helpText;
            for (int i = 0; i < m_SigninParamList.Count; ++i)
            {
                SigninParam day = m_SigninParamList[i];
                if (day != null)
                {
                    day.m_RewardType = GetRewardType(day.m_nMoney, day.m_nBindCoin, day.m_Item);
                }
            }
        }

        /// <summary>
        /// Marks a day signed after the server accepted it; an unknown day changes nothing.
        /// </summary>
        public static void SetSigned(uint dayId)
        {
            int index = GetIdByDayIdInAwards(dayId);
            if (index < m_SigninParamList.Count && m_SigninParamList[index] != null
                && m_SigninParamList[index].m_SigninState == SigninState.NeedSign)
            {
                m_SigninParamList[index].m_SigninState = SigninState.PartSign;
                ++AlreadySigned;
            }
        }

        /// <summary>
        /// True while a day of the board waits to be signed.
        /// </summary>
        public static bool NeedToSign()
        {
            for (int i = 0; i < m_SigninParamList.Count; ++i)
            {
                if (m_SigninParamList[i] != null && m_SigninParamList[i].m_SigninState == SigninState.NeedSign)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The index of the day in m_SigninParamList; the list's count when the day is not on it.
        /// </summary>
        public static int GetIdByDayIdInAwards(uint dayId)
        {
            for (int i = 0; i < m_SigninParamList.Count; ++i)
            {
                if (m_SigninParamList[i] != null && m_SigninParamList[i].m_nDayId == dayId)
                {
                    return i;
                }
            }
            return m_SigninParamList.Count;
        }

        /// <summary>
        /// An item makes the reward clothes or a prop by the item's class (Error for an item the
        /// item table lacks); without an item, money comes before bound coin; None when the
        /// reward is empty.
        /// </summary>
        public static SigninRewardType GetRewardType(uint money, uint bindCoin, RewardItemElem item)
        {
            if (item != null && item.m_nItemID != 0)
            {
                CItemInfo info = ItemDataMgr.GetByID(item.m_nItemID);
                if (info == null)
                {
                    return SigninRewardType.Error;
                }
                return info.IsCloth() ? SigninRewardType.Cloth : SigninRewardType.Prop;
            }
            if (money > 0)
            {
                return SigninRewardType.Money;
            }
            if (bindCoin > 0)
            {
                return SigninRewardType.BindCoin;
            }
            return SigninRewardType.None;
        }

        public static void ClearSigninCache()
        {
            m_SigninParamList = new List<SigninParam>();
            Days = 0;
            AlreadySigned = 0;
            m_HelpText = string.Empty;
        }
    }
}
