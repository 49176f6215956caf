/*
 * Static client cache for the lucky-draw wheel and its exchange list. SerializeLuckDraw and
 * SerializeLuckExchange overwrite the cached fields from server sync messages, and
 * ClearLuckDrawCache resets them. UpdateCDTime counts the reset timer down by the elapsed time it
 * is given. Read helpers filter prizes by type, pick a display colour per type and decide whether
 * a type gets the VIP mark.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Common;
using UnityEngine;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.LuckDraw
{
    public class LuckDrawData
    {
        //转盘抽奖数据
        public static byte m_FreeChance = 0;
        /// <summary>
        /// -1 marks that no draw data is held; SerializeLuckDraw treats any negative version as a
        /// signal to clear the cache.
        /// </summary>
        public static short m_LuckDrawVersion = -1;
        public static uint m_CardId = 0;                                //卡片物品ID
        public static ushort m_CardCount = 0;
        public static uint m_CoinId = 0;                                //转盘抽卡积分ID
        public static ushort m_CoinCount = 0;
        public static List<LuckDrawPrizeBase> m_LuckDrawItemList = new List<LuckDrawPrizeBase>();     //奖品列表
        /// <summary>
        /// Counted down by UpdateCDTime and clamped at 0.
        /// </summary>
        public static float m_LuckDrawResetTime = 0.0f;                       //倒计时时间

        //转盘兑换数据
        public static bool m_AlreadySyncExchange = false;                                             //是否已经同步过兑换物品列表（兑换列表里玩家拥有的数量是实时变化的，不需要每次都更新）
        public static uint m_ExchangeId = 0;                                                          //兑换物品时需要的物品ID
        public static List<LuckExchangeItem> m_LuckExchangeItemList = new List<LuckExchangeItem>();            //物品兑换列表

        public static string m_strLuckDrawIntro = String.Empty;              //简介界面文字

        /// <summary>
        /// Together with m_VipItemType this feeds ShowVip; ClearLuckDrawCache resets both to false
        /// and White.
        /// </summary>
        private static bool m_IsShowVip = false;
        private static ELuckDrawItemType m_VipItemType = ELuckDrawItemType.White;

        /// <summary>
        /// True only when the last sync enabled VIP and the type is at or above the threshold; the
        /// comparison uses the enum's underlying numeric values, so the declaration order of
        /// ELuckDrawItemType decides which types qualify.
        /// </summary>
        public static bool ShowVip(ELuckDrawItemType type)
        {
            if (m_IsShowVip && type >= m_VipItemType)
            {
                return true;
            }
            return false;
        }

        public static void SerializeLuckDraw(GameMsg_S2C_SyncLuckDrawRes msg)
        {
            m_FreeChance = msg.m_FreeChance;
            m_LuckDrawVersion = msg.m_LuckDrawVer;
            // A negative version replaces the copy with ClearLuckDrawCache, which also wipes the
            // exchange data synced separately.
            if (m_LuckDrawVersion >= 0)
            {
                m_CardId = msg.m_CardId;
                m_CardCount = msg.m_CardCount;
                m_CoinId = msg.m_CoinId;
                m_CoinCount = msg.m_CoinCount;
                // The list object handed over by the message is kept as is; no item copy is made
                // here.
                m_LuckDrawItemList = msg.m_LuckDrawList;
                m_LuckDrawResetTime = msg.m_LuckDrawResetTime;
                m_strLuckDrawIntro = msg.m_strIntro;
                m_IsShowVip = msg.m_IsShowVip;
                m_VipItemType = (ELuckDrawItemType)msg.m_VipItemType;
            }
            else
            {
                ClearLuckDrawCache();
            }
        }

        public static void SerializeLuckExchange(GameMsg_S2C_SyncLuckExchangeRes msg)
        {
            // ClearLuckDrawCache is the only method in this class that sets this flag back to
            // false.
            m_AlreadySyncExchange = true;
            m_ExchangeId = msg.m_ExchangeId;
            m_LuckExchangeItemList = msg.m_LuckExchangeList;
        }

        /// <summary>
        /// Resets every field to its starting value except m_LuckDrawResetTime and m_ExchangeId,
        /// which keep their last values; the two lists are cleared in place rather than replaced.
        /// </summary>
        public static void ClearLuckDrawCache()
        {
            m_FreeChance = 0;
            m_LuckDrawVersion = -1;
            m_CardId = 0;
            m_CardCount = 0;
            m_CoinId = 0;
            m_CoinCount = 0;
            m_LuckDrawItemList.Clear();
            m_AlreadySyncExchange = false;
            m_LuckExchangeItemList.Clear();
            m_strLuckDrawIntro = string.Empty;
            m_IsShowVip = false;
            m_VipItemType = ELuckDrawItemType.White;
        }

        //根据类型获取奖励物品
        public static List<LuckDrawPrizeBase> GetByType(ELuckDrawItemType type)
        {
            // Builds a new list on each call in cached order, so changing it leaves the cache list
            // intact; null entries are skipped with an error log.
            List<LuckDrawPrizeBase> itemList = new List<LuckDrawPrizeBase>();
            for (int i = 0, length = m_LuckDrawItemList.Count; i < length; i++)
            {
                LuckDrawPrizeBase item = m_LuckDrawItemList[i];
                if (item != null)
                {
                    if (item.m_DrawItemType == type)
                    {
                        itemList.Add(item);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("LuckDrawData GetByType failed.LuckDrawPrizeBase can not be null.");
                }
            }
            return itemList;
        }

        public static void UpdateCDTime(float elapsedTime)
        {
            // Counts down only while time remains; e.g. 1.5 left with 2.0 elapsed gives -0.5,
            // which is clamped to 0.
            if (m_LuckDrawResetTime > 0.0f)
            {
                m_LuckDrawResetTime -= elapsedTime;
                if (m_LuckDrawResetTime < 0.0f)
                {
                    m_LuckDrawResetTime = 0.0f;
                }
            }
        }

        public static Color GetColorByType(ELuckDrawItemType type)
        {
            // Blue, Purple and Orange get fixed colours built from byte values divided by 255;
            // every other type, White included, falls back to Color.white.
            if (type == ELuckDrawItemType.Blue)
            {
                return new Color(0x42 / 255.0f, 0xd9 / 255.0f, 1.0f);
            }
            else if (type == ELuckDrawItemType.Purple)
            {
                return new Color(1.0f, 0x0a / 255.0f, 0xfc / 255.0f);
            }
            else if (type == ELuckDrawItemType.Orange)
            {
                return new Color(1.0f, 0x6b / 255.0f, 0x0a / 255.0f);
            }
            return Color.white;
        }

    }
}
