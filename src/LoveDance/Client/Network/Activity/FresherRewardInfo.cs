/*
 * Data holders for welcome-gift sign-in rewards and several kinds of activity, each filled by
 * reading fields in a fixed order from a NetReadBuffer. In FresherRewardData, the entry with ID 0
 * is the claim-all node and entries with positive IDs are single days. The activity classes share
 * one decoding pattern. CActivityCommonInfo.doDecode always reads the type byte and reads the
 * common fields only when the virtual CheckSelfActivityType matches. Each subclass calls the base,
 * checks again and then reads its own fields from the same stream, so a type that does not match
 * consumes only the type byte.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Network.Activity
{
	/// <summary>
	/// 新手礼包的单个物品信息
	/// </summary>
	public class FresherRewardInfo
	{
		/// <summary>
		/// ID 0 marks the claim-all entry and positive IDs are individual days, as the
		/// FresherRewardData lookups rely on.
		/// </summary>
		public byte m_nID = 0;      //ID 
		public FresherRewardState m_bState = FresherRewardState.InValid;   //是否已领取

		public List<RewardItemAndMoney> m_ListReward = new List<RewardItemAndMoney>();	//物品及钻石

		public FresherRewardInfo()
		{
		}

		//解码
		public void doDecode(NetReadBuffer DataIn)
		{
			// Wire order: ID byte, state byte, 16-bit reward count, then that many
			// RewardItemAndMoney records.
			m_nID = DataIn.GetByte();
			m_bState = (FresherRewardState)DataIn.GetByte();

			// m_ListReward is not cleared here, so decoding into a reused object appends to its
			// rewards.
			ushort length = DataIn.GetUShort();
			for (int n = 0; n < length; n++)
			{
				RewardItemAndMoney item = new RewardItemAndMoney();
				item.doDecode(DataIn);
				m_ListReward.Add(item);
			}

		}
	}

	/// <summary>
	/// 签到礼包的数据
	/// </summary>
	public class FresherRewardData
	{
		/// <summary>
		/// When false, doDecode reads nothing after this flag and the remaining fields keep their
		/// previous values.
		/// </summary>
		public bool m_bIsOpen = false;  //是否开启(vip等级满足一定值,活动是否开启
		public byte m_CurrentDay = 0;
        public int m_nRecvAgainMoney = 0;
		public string m_strTitle = string.Empty;                 //标题 
		public string m_strContent = string.Empty;               //内容

		public List<FresherRewardInfo> mFresherRewardInfo = new List<FresherRewardInfo>();

		public FresherRewardData()
		{
		}

		/// <summary>
		/// 只保留ID大于0的签到礼包数据（每天的信息）
		/// </summary>
		public List<FresherRewardInfo> GetFresherReward()
		{
			List<FresherRewardInfo> rewardList = new List<FresherRewardInfo>();
			for (int n = 0; n < mFresherRewardInfo.Count; n++)
			{
				if (mFresherRewardInfo[n].m_nID > 0)
				{
					rewardList.Add(mFresherRewardInfo[n]);
				}
			}
			return rewardList;
		}

		/// <summary>
		/// 获得一键领取的节点信息
		/// </summary>
		public FresherRewardInfo GetAllSignReward()
		{
			// Returns the first ID 0 entry, or null if the server sent none.
			for (int n = 0; n < mFresherRewardInfo.Count; n++)
			{
				if (mFresherRewardInfo[n].m_nID == 0)
				{
					return mFresherRewardInfo[n];
				}
			}
			return null;
		}

		//解码
		public void doDecode(NetReadBuffer DataIn)
		{
			// The list is emptied before the null check, so a null buffer leaves no entries while
			// the other fields keep their previous values.
			mFresherRewardInfo.Clear();
			if (DataIn != null)
			{
				m_bIsOpen = DataIn.GetBool();

				if (m_bIsOpen)
				{
					m_CurrentDay = DataIn.GetByte();
					m_strTitle = DataIn.GetPerfixString();
					m_strContent = DataIn.GetPerfixString();
                    // Wire order when open: current day byte, title, content, re-claim money as
                    // int, then a 16-bit entry count.
                    m_nRecvAgainMoney = DataIn.GetInt();

					ushort length = DataIn.GetUShort();
					if (length > 0)
					{
						// Counts down only to run the loop length times; entries are still
						// appended in the order they arrive.
						for (ushort n = length; n > 0;n--)
						{
							FresherRewardInfo item = new FresherRewardInfo();
							if (item != null)
							{
								item.doDecode(DataIn);
								mFresherRewardInfo.Add(item);
							}
						}
					}	
				}
			}
		}

		/// <summary>
		/// 更新签到礼包的状态
		/// </summary>
		public void UpdateInfo(int id)
		{
			// Marks the matching entry Received; an unknown ID is silently ignored. Passing 0
			// marks the claim-all entry.
			FresherRewardInfo info = GetInfoByID(id);
			if (info != null)
			{
				info.m_bState = FresherRewardState.Received;
			}
		}

		//根据ID获得节点信息
		private FresherRewardInfo GetInfoByID(int id)
		{
			// Returns the first match, so if IDs repeat only the earliest entry is found or
			// updated.
			for (int n = 0; n < mFresherRewardInfo.Count; n++)
			{
				if (mFresherRewardInfo[n].m_nID == id)
				{
					return mFresherRewardInfo[n];
				}
			}

			return null;
		}

		/// <summary>
		/// 获取未领取的签到礼包数量
		/// </summary>
		public ushort UnReceivedFresherRewardCount()
		{
			ushort count = 0;
			for (int n = 0; n < mFresherRewardInfo.Count; n++)
			{
				// The claim-all entry is excluded, so only day entries are counted. For days in
				// states UnReceived, ReceiveAgain and Received, the count is 2.
				if (mFresherRewardInfo[n].m_nID != 0)
				{
					if (mFresherRewardInfo[n].m_bState == FresherRewardState.UnReceived
                        || mFresherRewardInfo[n].m_bState == FresherRewardState.ReceiveAgain)
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// 获得指定天数的状态
		/// </summary>
		public FresherRewardState GetStateById(int id)
		{
			FresherRewardInfo info = GetInfoByID(id);
			if (info != null)
			{
				return info.m_bState;
			}
			// An unknown ID reports InValid, the same value a new FresherRewardInfo starts with.
			return FresherRewardState.InValid;
		}
	}

    /// <summary>
    /// Fields every activity shares; the type byte decides which subclass's fields follow on the
    /// wire.
    /// </summary>
    public class ActivityBaseInfo
    {
        public byte m_ActivityType = 0;         //活动类型
        public int m_Weight = 0;                //权重
        public string m_PictureName = string.Empty;    //图片地址
    }

	/// <summary>
	/// 活动通用类(大部分活动都包含的信息)
	/// </summary>
	public class CActivityCommonInfo : ActivityBaseInfo
	{
		public bool m_ActivityOpen = false;         //活动是否开启
		public bool m_IsHot = false;				//是否为热门HOT
		public string m_HotPicName = string.Empty;  //热门图片地址

		public CActivityCommonInfo()
		{
		}

		//解码
		public virtual void doDecode(NetReadBuffer DataIn)
		{
			// The type byte is always read, even when the type does not match, so the stream
			// always advances by at least one byte.
			m_ActivityType = DataIn.GetByte();
			// Virtual call, so the subclass's type test decides whether the common fields are
			// read.
			if (this.CheckSelfActivityType())
			{
				// m_ActivityOpen becomes true only when the type matches; IsShowActivity returns
				// this flag.
				m_ActivityOpen = true;
				m_IsHot = DataIn.GetBool();
				m_Weight = DataIn.GetInt();
				// Common field order after the type: hot flag, weight int, hot picture name,
				// picture name.
				m_HotPicName = DataIn.GetPerfixString();
				m_PictureName = DataIn.GetPerfixString();
			}
		}

		//检查是否为自身类型
		public virtual bool CheckSelfActivityType()
		{
			// The base matches no type, so a plain CActivityCommonInfo reads only the type byte.
			return false;
		}

		//是否显示活动
		public virtual bool IsShowActivity()
		{
			return m_ActivityOpen;
		}
	}

	/// <summary>
	/// 消费商
	/// </summary>
	public class SpendRewardActivityInfo : CActivityCommonInfo
	{
		public byte m_type = 0;                 //消费类型 0 充值 1 消费
		public uint m_nStartTime = 0;       
		public uint m_nEndTime = 0;             
		public string m_strTitle = string.Empty;//标题 
		public string m_strContent = string.Empty;//内容
		public int m_nSpendGrandTotal = 0;      //消费总额大于
		public List<SpendRewardInfo> m_ListSpendInfo = new List<SpendRewardInfo>();	//不同状态的消费信息

		public SpendRewardActivityInfo()
		{
		}

		//解码
		public override void doDecode(NetReadBuffer DataIn)
		{
			// The base reads the type and the common fields first; this activity's own fields
			// follow in the same stream.
			base.doDecode(DataIn);
			// Checked again because the base does not report a mismatch; when the type differs,
			// nothing more is read.
			if (this.CheckSelfActivityType())
			{
				m_type = DataIn.GetByte();
				m_nStartTime = DataIn.GetUInt();
				m_nEndTime = DataIn.GetUInt();
				m_strTitle = DataIn.GetPerfixString();
				m_strContent = DataIn.GetPerfixString();
				m_nSpendGrandTotal = DataIn.GetInt();

				// The list is cleared before reading, so decoding again replaces the previous
				// stages.
				m_ListSpendInfo.Clear();
				ushort length = DataIn.GetUShort();
				for (int n = 0; n < length; n++)
				{
					SpendRewardInfo item = new SpendRewardInfo();
					item.doDecode(DataIn);
					m_ListSpendInfo.Add(item);
				}
			}
		}

		//检查是否为自身类型
		public override bool CheckSelfActivityType()
		{
			return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.SpendReward);
		}
	}

	/// <summary>
	/// 某个档次消费商信息
	/// </summary>
	public class SpendRewardInfo
	{
		public byte m_nIndex = 0;               //stage索引（档次）
		public int m_nTarget = 0;               //奖励的达成条件
		public List<RewardItemElem> m_listItem = new List<RewardItemElem>(); //奖品物品列表
		public int m_nMoney = 0;                //奖品钱币数量
        public int m_nBindMCoin = 0;            //奖励绑钻数量
		public bool m_bAlreadyGet = false;      //是否已发放

		public SpendRewardInfo()
		{
		}

		//解码
		public void doDecode(NetReadBuffer DataIn)
		{
			// Stage wire order: index byte, target int, item count and items, money int,
			// bound-currency int, then a delivered flag.
			m_nIndex = DataIn.GetByte();
			m_nTarget = DataIn.GetInt();

			// Clearing first keeps a re-decoded stage from piling up items.
			m_listItem.Clear();
			ushort length = DataIn.GetUShort();
			for (int n = 0; n < length; n++)
			{
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);
				m_listItem.Add(item);
			}
			m_nMoney = DataIn.GetInt();
            m_nBindMCoin = DataIn.GetInt();
			m_bAlreadyGet = DataIn.GetBool();
		}
	}

	/// <summary>
	/// 拥有本产品活动
	/// </summary>
	public class ProprietaryActivityInfo : CActivityCommonInfo
	{
		public bool m_bHasReward = false;       //有无抽奖标志
		public string m_Title = string.Empty;		    //标题
		public string m_Content = string.Empty;	        //内容
		public List<RewardItemElem> m_Rewards = new List<RewardItemElem>(); //物品奖励
		public uint m_nMoney = 0;                   //钻石
		public bool m_bIsCharge = false;        //1显示充值按钮,0不显示充值按钮

		public ProprietaryActivityInfo()
		{
		}

		//解码
		public override void doDecode(NetReadBuffer DataIn)
		{
			base.doDecode(DataIn);

			if (this.CheckSelfActivityType())
			{
				m_bHasReward = DataIn.GetBool();
				m_Title = DataIn.GetPerfixString();
				m_Content = DataIn.GetPerfixString();

				// m_Rewards is not cleared before reading, so decoding into the same object twice
				// appends rewards.
				int length = (int)DataIn.GetUShort();
				for (int n = 0; n < length; n++)
				{
					RewardItemElem item = new RewardItemElem();
					item.doDecode(DataIn);
					m_Rewards.Add(item);
				}

				// Read as an unsigned int, unlike the signed money fields in the other activity
				// records.
				m_nMoney = DataIn.GetUInt();
				m_bIsCharge = DataIn.GetBool();
			}
		}

		//检查是否为自身类型
		public override bool CheckSelfActivityType()
		{
			return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.Proprietary);
		}
	}

	/// <summary>
	/// 无标题,纯文本信息
	/// </summary>
	public class PlainTextActivityInfo : CActivityCommonInfo
	{
		public string m_Title = string.Empty;       //标题 
		public string m_Content = string.Empty;     //文本内容
		public List<PlainTextInfo> m_ListRewardInfo = new List<PlainTextInfo>();    //奖励列表

		public PlainTextActivityInfo()
		{
		}

		//解码
		public override void doDecode(NetReadBuffer DataIn)
		{
			base.doDecode(DataIn);
			if (this.CheckSelfActivityType())
			{
				// Own fields: title, content, then a 16-bit count of PlainTextInfo reward rows.
				m_Title = DataIn.GetPerfixString();
				m_Content = DataIn.GetPerfixString();

				m_ListRewardInfo.Clear();
				ushort length = DataIn.GetUShort();
				for (int n = 0; n < length; n++)
				{
					PlainTextInfo item = new PlainTextInfo();
					item.doDecode(DataIn);
					m_ListRewardInfo.Add(item);
				}
			}
		}

		//检查是否为自身类型
		public override bool CheckSelfActivityType()
		{
			return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.PlainText);
		}
	}

	public class PlainTextInfo
	{
		public string m_ExtraStr = string.Empty;                    //额外显示的文字  
		public List<RewardItemElem> m_listItem = new List<RewardItemElem>();    //各物品奖励
		public int m_nMoney = 0;                                //钻石

		public PlainTextInfo()
		{
		}

		//解码
		public void doDecode(NetReadBuffer DataIn)
		{
			// Row wire order: extra text, 16-bit item count and items, then money as int.
			m_ExtraStr = DataIn.GetPerfixString();

			m_listItem.Clear();
			ushort length = DataIn.GetUShort();
			for (int n = 0; n < length; n++)
			{
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);
				m_listItem.Add(item);
			}

			m_nMoney = DataIn.GetInt();
		}
	}

    /// <summary>
    /// 在线时长抽奖
    /// </summary>
    public class OnLineTimeRewardInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0;       //活动开始时间
        public uint m_nEndTime = 0;         //活动截至时间
        public string m_strTitle = string.Empty;         //标题
        public string m_strContent = string.Empty;       //内容
        public ushort m_CurIndex = 0;       //当前档次的索引
        public float m_CurTimeRemain = 0;   //当前档次剩余时间
        public List<OnLineTimeItem> m_OnLineTimeList = new List<OnLineTimeItem>();  //物品列表

        public OnLineTimeRewardInfo()
        {
        }

        //解码
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (this.CheckSelfActivityType())
            {
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_CurIndex = DataIn.GetUShort();
                // The remaining time arrives as an unsigned int and is stored as a float;
                // CanGetReward compares it against zero.
                uint cur = DataIn.GetUInt();
                m_CurTimeRemain = (float)cur;

                m_OnLineTimeList.Clear();
                ushort length = DataIn.GetUShort();
                for (int n = 0; n < length; n++)
                {
                    OnLineTimeItem item = new OnLineTimeItem();
                    item.doDecode(DataIn);
                    m_OnLineTimeList.Add(item);
                }
            }
        }

        //检查是否为自身类型
        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.OnLineTime);
        }

        ///判断是否可以获得当前档次的奖励
        public bool CanGetReward()
        {
            // A remaining time of 0 or below makes the current stage claimable; for example 0
            // gives true and 30 gives false.
            return (m_CurTimeRemain <= 0.0f);
        }
    }

    /// <summary>
    /// 在线时长抽奖其中某档
    /// </summary>
    public class OnLineTimeItem
    {
        public ushort m_nIndex = 0;	                 //index(档次)
        public uint m_nRequireTime = 0;              //次索引下需要的物品时间
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();     //当前档次的奖品
        public int m_nMoney = 0;                     //当前档次得的钻石
        public bool m_bAlreadyGet = false;           //当前档次是否已发放

        public OnLineTimeItem()
        {
        }

        //解码
        public void doDecode(NetReadBuffer DataIn)
        {
            // Stage wire order: 16-bit index, required time as uint, item count and items, money
            // int, delivered flag.
            m_nIndex = DataIn.GetUShort();
            m_nRequireTime = DataIn.GetUInt();

            m_listItem.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }

            m_nMoney = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }

	/// <summary>
	/// 物品兑换抽奖
	/// </summary>
	public class ItemRewardActivityInfo : CActivityCommonInfo
	{
		public uint m_nStartTime = 0;       //活动开始时间
		public uint m_nEndTime = 0;         //活动截至时间
        public string m_strTitle = string.Empty;         //标题
		public string m_strContent = string.Empty;       //内容
		public uint m_ItemType = 0;                      //兑换物品唯一身份
        public int m_CoinCount = 0;                     //兑换消耗(不同类物品的数量,减去返还的金币部分)
		public List<ItemRewardInfo> m_ListRewardInfo = new List<ItemRewardInfo>();  //物品列表

		public ItemRewardActivityInfo()
		{
		}

		//解码
		public override void doDecode(NetReadBuffer DataIn)
		{
			base.doDecode(DataIn);
			if (this.CheckSelfActivityType())
			{
				// Own fields: start and end time, title, content, exchange item type as uint, coin
				// count as int, then a 16-bit count of ItemRewardInfo rows.
				m_nStartTime = DataIn.GetUInt();
				m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
				m_strContent = DataIn.GetPerfixString();
				m_ItemType = DataIn.GetUInt();
				m_CoinCount = DataIn.GetInt();

				m_ListRewardInfo.Clear();
				ushort length = DataIn.GetUShort();
				for (int n = 0; n < length; n++)
				{
					ItemRewardInfo item = new ItemRewardInfo();
					item.doDecode(DataIn);
					m_ListRewardInfo.Add(item);
				}
			}
		}

		//检查是否为自身类型
		public override bool CheckSelfActivityType()
		{
			return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.ItemReward);
		}
	}
}
