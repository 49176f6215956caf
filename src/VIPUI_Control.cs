/*
 * Drives the VIP window: the player's level badge, growth value against the next level's
 * requirement with a progress bar, expiry text and a paged privilege list. OnShowWnd stores the
 * optional opening parameter, reports the open-source list to the server and rebuilds everything.
 * OnUpdateVIPInfo rebuilds the player part whenever the server pushes VIP info. Building with a
 * claimable growth reward requests it automatically; the success reply either queues a reward
 * window or shows a text tip. Closing returns to the window recorded in the parameter unless
 * DoNotReturnLastUI has cleared it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class VIPUI_Control : UIWnd {
	/// <summary>
	/// Lower bound for the growth bar fraction; a fraction at or below it hides the bar.
	/// </summary>
	private const float MIN_SCALE_GROWTH_PROGRESS = 0.0001f;

    [SerializeField]
    private UISprite m_spriteVIPLevel;

    [SerializeField]
    private UILabel m_lblTimeValue;

    [SerializeField]
    private UILabel m_lblGrowthValue;

    [SerializeField]
    private UISprite m_spriteGrowthValue;

    [SerializeField]
    private UILabel m_lblBuyVIP;

    [SerializeField]
    private VIPUI_InfoList m_UIInfoList;

    [SerializeField]
    private UIImageButton m_btnGetGrowth;

    [SerializeField]
    private VIPUI_BuyCard m_UIBuyCard;

    [SerializeField]
    private GameObject m_progressGrowth;

    [SerializeField]
    private UILabel m_LablePrompt;

    private VipWndParam m_VipWndParam = null;

    void Start()
    {
        // Handlers are added in Start, which Unity calls once before the first Update.
        RegisterMsg();
    }

    void Update()
    {
        // While membership is valid, the expiry text is rewritten every frame; the other time
        // texts are set only when the player part is rebuilt.
        if( VIPData.Instance.VIPInfo.m_bValid)
        {
            _InitWnd_SelfVIPInfo_Time();
        }
    }

    private void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetVIPExpRewardSuc, OnGetVIPExpRewardSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Reset on every show so that a parameter from an earlier opening never decides where
        // closing returns.
        m_VipWndParam = null;

        if (wndData != null && wndData.ExData != null)
        {
            m_VipWndParam = (VipWndParam)wndData.ExData;
        }

        //首次打开VIP界面，打开后清空打开数据，下次打开从入口重新发送若文件1，2，3有数据
        NetworkMgr.SendMsg(new GameMsg_C2S_SendOpenVipFrom
        {
            m_ListOpenVipFrom = VIPData.Instance.ListRewardFrom
        });
        // The open-source list from VIPData reaches the server before the window is built; closing
        // later sends an empty list instead.
        InitVIPUI();
    }

    public override void OnHideWnd()
    {
        // Only a hide while HasOpenVIP is false sets it and broadcasts FIRST_OPEN_VIP, with no
        // listener required; later hides skip this.
        if (!VIPData.HasOpenVIP)
        {
            VIPData.HasOpenVIP = true;
            Messenger.Broadcast("FIRST_OPEN_VIP", MessengerMode.DONT_REQUIRE_LISTENER);
        }
        m_UIInfoList.ClearData();
        base.OnHideWnd();
    }

    /// <summary>
    /// 进入VIP界面：打开关联的界面时候，下列其他界面
    /// </summary>
    public void DoNotReturnLastUI()
    {
        // With m_UIFrom set to None, OnClick_Close hides this window instead of reopening the
        // previous one.
        if (m_VipWndParam != null)
        {
            m_VipWndParam.m_UIFrom = UIFlag.None;
        }
    }

    private void InitVIPUI()
    {
        _InitWnd();
    }

    private void _InitWnd()
    {
        m_UIInfoList.InitVIPInfoList();
        _InitWnd_SelfVIPInfo();
        m_bReadyShow = true;
    }

    private void _InitWnd_SelfVIPInfo()
    {
        m_LablePrompt.text = SystemTips.GetTipsContent("VIP_Prompt", string.Empty, VIPData.Instance.ConsumedPtExpBounsRate.ToString());

        CVIPInfo vipInfo = VIPData.Instance.VIPInfo;

        m_spriteVIPLevel.spriteName = VIPData.GetVIPSpriteName(vipInfo.m_bValid, vipInfo.m_nLevel);

        // The requirement is read from the entry for the current level plus one. A missing entry
        // leaves 0, which later means no "/ target" text and no progress.
        int nVIPGrowthLevelUp = 0;
        UInt16 nLevel = vipInfo.m_nLevel;
        ++nLevel;//让成长值 到达下一级称号所需成长值
        CVIPPrivilegeInfo nextLevelVIP = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nLevel);
        if (nextLevelVIP != null)
        {
            nVIPGrowthLevelUp = nextLevelVIP.m_nExp;
        }

        //设置成长值字符串
        string strGrowthValue = vipInfo.m_nExp.ToString();
        // Progress is exp divided by the next level's requirement, clamped to 1. Example: exp 150
        // with 200 needed shows "150 / 200" and 0.75; exp 250 shows "250 / 200" but clamps to 1.
        // With no requirement, progress stays at MIN_SCALE_GROWTH_PROGRESS.
        float fGrowthProgress = MIN_SCALE_GROWTH_PROGRESS;
        if (nVIPGrowthLevelUp > 0)
        {
            strGrowthValue = strGrowthValue + " / " + nVIPGrowthLevelUp.ToString();

			fGrowthProgress = vipInfo.m_nExp;
			if(fGrowthProgress > nVIPGrowthLevelUp)
			{
				fGrowthProgress = nVIPGrowthLevelUp;
			}

			fGrowthProgress /= nVIPGrowthLevelUp;
        }
        m_lblGrowthValue.text = strGrowthValue;

        //设置VIP称号和成长值条
        if (vipInfo.m_nLevel > 0)
        {
            // At or below the minimum, including exp 0, the bar is hidden. Otherwise its x scale
            // is 92 times the fraction, so 0.75 gives 69. Level 0 never shows the bar.
            if (0 >= fGrowthProgress.CompareTo(MIN_SCALE_GROWTH_PROGRESS))
            {
                m_spriteGrowthValue.gameObject.SetActive(false);
            }
            else
            {
                m_spriteGrowthValue.gameObject.SetActive(true);
                Vector3 scale = m_spriteGrowthValue.gameObject.transform.localScale;
                scale.x = 92f * fGrowthProgress;
                m_spriteGrowthValue.gameObject.transform.localScale = scale;
            }
            m_lblBuyVIP.text = SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
        }
        else
        {
            m_spriteGrowthValue.gameObject.SetActive(false);
            m_lblBuyVIP.text = SystemTips.GetTipsContent("VIP_BuyVIP_New");
        }

        //自动领取成长值现在改成直接打开界面时自动领取不弹框
        m_btnGetGrowth.gameObject.SetActive(false);

        // At or above VIPMaxLevel the whole progress block is hidden.
        if (vipInfo.m_nLevel >= VIPData.Instance.VIPMaxLevel)//如果已经是最大等级,将进度条隐藏
        {
            m_progressGrowth.SetActive(false);
        }
        else
        {
            m_progressGrowth.SetActive(true);
        }

        _InitWnd_SelfVIPInfo_Time();
        // A claimable reward is requested immediately. Because OnUpdateVIPInfo also lands here,
        // every pushed update repeats the request while the flag stays set.
        if (vipInfo.m_bCanGetGrowth)
        {
            OnClick_GetGrowth();
        }
    }

    private void _InitWnd_SelfVIPInfo_Time()
    {
        CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
        // Three states: valid membership shows the expiry time as yyyy-MM-dd HH:mm:ss, a non-zero
        // level without validity shows the expired text, and level 0 shows the not-a-member text.
        if( vipInfo.m_bValid)
        {
            DateTime etime = CommonFunc.GetDateTimeByInt64From1970(vipInfo.m_nExpiredTime);
            string sTime = etime.ToString("yyyy-MM-dd HH:mm:ss");
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeValue_Countdown", string.Empty, sTime);
        }
        else if(vipInfo.m_nLevel > 0)
        {
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_VIPExpired");
        }
        else
        {
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_NotVIP");
        }
    }

    /// <summary>
    /// The claim carries no fields; its success reply is handled by OnGetVIPExpRewardSuc.
    /// </summary>
    void OnClick_GetGrowth()
    {
        GameMSG_C2S_GetVIPExpReward send = new GameMSG_C2S_GetVIPExpReward();
        if( send != null)
        {
            NetworkMgr.SendMsg(send);
        }
    }

    void OnGetVIPExpRewardSuc(GameMsgBase msg)
    {
        GameMSG_S2C_GetVIPExpRewardSuc recv = (GameMSG_S2C_GetVIPExpRewardSuc)msg;
        if ( recv != null)
        {
            // A positive bonus is stored in VIPData; a zero bonus leaves the stored value
            // unchanged.
            if (recv.m_nDailyExpBonus > 0)
            {
                VIPData.Instance.DailyExpBouns = recv.m_nDailyExpBonus;
            }
            
            // Items or bound money produce a reward window queued through ShowRewardsManage, with
            // the bound money added as MBbind. On this path no text tip and no quest broadcast is
            // sent.
            if (recv.m_RewardList.Count > 0 || recv.m_nBindMB > 0)//有物品奖励
            {
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.VIPDailyReward;
                param.m_str = string.Empty;
                param.AddMoney(Money_Type.MBbind, (uint)recv.m_nBindMB);//把礼金传给奖励界面
                param.m_rewards = recv.m_RewardList;
                ShowRewardsManage.RegistUI(UIFlag.UI_Reward, FunctionType.VIP, 
                    param, false, MsgBoxInfoType.None, string.Empty);
            }
            else//只显示经验,文字提示
            {
                // Only the text path tells the quest panel that the VIP bonus was collected, and
                // only when the bonus is positive.
                if (recv.m_nDailyExpBonus > 0)
                {
                    string text = SystemTips.GetTipsContent("VIP_Get_Growth", string.Empty, recv.m_nDailyExpBonus.ToString());
                    
                    TipsBoxMgr.ShowOKTipsBox(text, null);
                    //更新任务面板:领取VIP经验
                    LoveDance.Client.Common.Messengers.Messenger<uint>.Broadcast("QuestFunction", (uint)QuestFunctionType.QFT_GET_VIPBONUS, MessengerMode.DONT_REQUIRE_LISTENER);
                }
            }

        }
    }

    void OnUpdateVIPInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateVIPInfo recv = (GameMsg_S2C_UpdateVIPInfo)msg;
        if( recv != null)
        {
            // The message fields are not read; the player part is rebuilt from VIPData.
            _InitWnd_SelfVIPInfo();
        }
    }

    void OnClick_Close()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_SendOpenVipFrom
        {
            m_ListOpenVipFrom = new List<byte>()
        });
        // A recorded source window is reopened with its saved extra data and this window's UIID;
        // otherwise this window just hides.
        if (m_VipWndParam != null && m_VipWndParam.m_UIFrom != UIFlag.None)
        {
            UIMgr.ShowUISync(m_VipWndParam.m_UIFrom, m_VipWndParam.m_obExtraData, UIID);
        }
        else
        {
            UIMgr.HideUI(UIID);
        }
    }

    void OnClick_BuyVIP()
    {
        m_UIBuyCard.ShowUI(true);
    }
    
}
