/*
 * Holds VIP state received from the server. That state covers the player's VIP info, the highest
 * VIP level, a consumption experience rate, a privilege table keyed by level and a list of
 * reward-source markers. LoadVIPData reads one buffer in a fixed order: the VIP info record first,
 * then the privilege block. The static helpers GetVIPSpriteName and GetVIPNameColor read through
 * Instance, so they depend on privilege data having been loaded. DestroyData resets only the open
 * flag and the privilege table.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using UnityEngine;

namespace LoveDance.Client.Logic.VIP
{
    /// <summary>
    /// VIP管理器
    /// </summary>
   public sealed class VIPData
    {
        static VIPData instance = null;
        private static readonly object padlock = new object();
 
        ushort m_nVIPMaxLevel = 0;                          //VIP最高等级
        ushort m_nConsumedPtExpBounsRate = 0;               //VIP消费元宝经验奖励比率

        List<byte> m_ListRewardFrom = new List<byte>();         //存储领取经验界面标记列表
        XQHashtable m_MapVIPPrivilege = new XQHashtable();      //VIP特权等级列表
        CVIPInfo m_vipInfo = new CVIPInfo();                    //VIP信息

        /// <summary>
        /// Static, so the daily experience value is shared by every VIPData object even though it
        /// is exposed through an instance property.
        /// </summary>
        static int m_DailyExpBonus = 0;                         //VIP每日登陆经验

        public VIPData()
        {

        }

        // 是否开通过VIP，只要生成过了该玩家的VIP Buff，就表示贴开通过VIP
        public static bool HasOpenVIP { get; set; }

        public List<byte> ListRewardFrom
        {
            get
            {
                return m_ListRewardFrom;
            }
        }

        public int DailyExpBouns
        {
            get
            {
                return m_DailyExpBonus;
            }
            set
            {
                m_DailyExpBonus = value;
            }
        }

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each creating an
        /// instance.
        /// </summary>
        public static VIPData Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new VIPData();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// VIP等级特权
        /// </summary>
        public XQHashtable VIPPrivilegeData
        {
            get { return m_MapVIPPrivilege; }
        }

        /// <summary>
        /// VIP信息
        /// </summary>
        public CVIPInfo VIPInfo
        {
            get { return m_vipInfo; }
            set { m_vipInfo = value; }
        }

        /// <summary>
        /// VIP最高等级
        /// </summary>
        public ushort VIPMaxLevel
        {
            get { return m_nVIPMaxLevel; }
        }

        /// <summary>
        /// VIP消费元宝经验奖励比率
        /// </summary>
        public ushort ConsumedPtExpBounsRate
        {
            get { return m_nConsumedPtExpBounsRate; }
        }

        /// <summary>
        /// 加载服务端过来的VIP数据
        /// </summary>
        public bool LoadVIPData(NetReadBuffer DataIn)
        {            
            // The buffer is read sequentially, so the VIP info must be decoded before the
            // privilege block that follows it.
            m_vipInfo.DoDecode(DataIn);
       
            LoadVIPPrivilege(DataIn);

            return true;
        }

        /// <summary>
        /// 根据等级取得VIP特权信息
        /// </summary>
        public CVIPPrivilegeInfo GetVIPPrivilegeInfoByLevel(ushort nLevel)
        {
            if (m_MapVIPPrivilege != null && m_MapVIPPrivilege.Contains(nLevel))
            {
                return (CVIPPrivilegeInfo)m_MapVIPPrivilege[nLevel];
            }

            return null;
        }

        /// <summary>
        /// 销毁数据
        /// </summary>
        public void DestroyData()
        {
            // VIPInfo, the max level, the experience rate, the reward-source list and the daily
            // experience are left as they were.
            HasOpenVIP = false;
            Destroy();
        }

        /// <summary>
        /// 销毁数据
        /// </summary>
        void Destroy()
        {
            //销毁VIP特权列表
            if (m_MapVIPPrivilege != null)
            {
                m_MapVIPPrivilege.Clear();
            }

        }

        /// <summary>
        /// 将从服务器端取得的VIP特权信息放到列表管理器
        /// </summary>
        bool LoadVIPPrivilege(NetReadBuffer DataIn)
        {
            // Clears the old table first, so reloading replaces the privileges instead of merging
            // with them.
            Destroy();

            // Wire order is max level, experience rate, then a 16-bit record count followed by
            // that many privilege records, all read in this order.
            m_nVIPMaxLevel = DataIn.GetUShort();
            m_nConsumedPtExpBounsRate = DataIn.GetUShort();

            ushort nNum = DataIn.GetUShort();
            for (ushort i = 0; i < nNum; i++)
            {
                CVIPPrivilegeInfo vipInfo = new CVIPPrivilegeInfo();
                vipInfo.DoDecode(DataIn);

                AddVIPPrivilege(vipInfo);
            }

            return true;
        }

        /// <summary>
        /// 增加vip特权信息到列表管理器
        /// </summary>
        void AddVIPPrivilege(CVIPPrivilegeInfo vipInfo)
        {
            if (vipInfo != null)
            {
                // Level 0 records are dropped. For a repeated level, the first record stays and
                // later ones are ignored.
                if (vipInfo.m_nLevel == 0)
                    return;

                if (!m_MapVIPPrivilege.Contains(vipInfo.m_nLevel))
                {
                    m_MapVIPPrivilege.Add(vipInfo.m_nLevel, vipInfo);
                }
            }
        }

        /// <summary>
        /// 根据VIP等级、是否有效取得对应显示VIP所需图标名称
        /// </summary>
        public static string GetVIPSpriteName(bool bValid, ushort nLevel)
        {
            // The {#1} placeholder is filled with the level by SystemTips.GetTipsContent. For
            // example, bValid false with level 3 and max level 10 uses the grey template with "3".
            // An invalid level 0 keeps the normal template.
            string strVIPSpriteName = "vip_{#1}";
            if (!bValid && nLevel > 0)   //非VIP有效但小于VIP等级，使用灰图标
            {
                strVIPSpriteName = "vip_{#1}_1";   //VIP灰图标
            }

            // Levels above the maximum are clamped, so level 12 with max 10 yields the level 10
            // icon. If privilege data has not been loaded, the max level is 0 and every level
            // clamps to 0.
            if (nLevel > Instance.VIPMaxLevel)
            {
                nLevel = Instance.VIPMaxLevel;
            }

            return SystemTips.GetTipsContent(strVIPSpriteName, string.Empty, nLevel.ToString());
        }

        public static Color GetVIPNameColor(ushort nVipLevel)
        {
            Color originColor = new Color(1f, 1f, 1f, 1f);       //default is White
            // Opaque white is the fallback when the level has no special name color.
            return GetVIPNameColor(nVipLevel, originColor);
        }

        public static Color GetVIPNameColor(ushort nVipLevel, Color originColor)
        {
            // Reads through Instance, so the singleton is created on first use.
            var vipPrivilege = Instance.GetVIPPrivilegeInfoByLevel(nVipLevel);      //指定VIP等级的特权

            // Any positive m_nRoleNameColor gives the same fixed color (232, 43, 0 on a 0-255
            // scale); the value itself only acts as a flag. An unloaded or unknown level returns
            // originColor.
            if (vipPrivilege != null && vipPrivilege.m_nRoleNameColor > 0)   //VIP有效,且VIP对应的名称有特殊颜色
            {
                return new Color(232.0f / 255.0f, 43.0f / 255.0f, 0.0f, 1f);
            }
            else
            {
                return originColor;
            }
        }

        public void ClearRewardFromList()
        {
            m_ListRewardFrom.Clear();
        }
        /// <summary>
        /// Each marker is stored at most once, so pushing the same byte twice leaves a single
        /// entry.
        /// </summary>
        public void PushRewardFromToList(byte rewardFrom)
        {
            if (!m_ListRewardFrom.Contains(rewardFrom))
            {
                m_ListRewardFrom.Add(rewardFrom);
            }
        }
        public void RemoveRewardFrom(byte rewardFrom)
        {
            if (m_ListRewardFrom.Contains(rewardFrom))
            {
                m_ListRewardFrom.Remove(rewardFrom);
            }
        }
    }
}
