/*
 * Shows one row of the level reward list: a title for its level, plus either a claim button or an
 * already-claimed marker. It also sends the server requests for that level's reward details or for
 * the reward itself. InitUI stores the level and must run before either click handler, because
 * both send mLevel; RefreshItem afterwards only updates the status.
 */
using UnityEngine;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;

public class UCVIPRewardItem : DragpanelItem {
    [SerializeField]
    UILabel UCVIPItem_Title = null;//称谓
    [SerializeField]
    UIImageButton btn_getReward = null;//领取奖励
    [SerializeField]
    GameObject mHaveReward = null;//已经领取

    private int mLevel = 0;//此条目的等级
    public int Level { get { return mLevel; } }

    private UCVIPRewardStatus mStatus = UCVIPRewardStatus.None;//此条目的做下状态

    public void InitUI(int level, UCVIPRewardStatus sta) {
        mLevel = level;
        UCVIPItem_Title.text = SystemTips.GetTipsContent("UcVIPPricilege_Item_Title", string.Empty, "" + mLevel);
        SetStatus(sta);
    }

    public void RefreshItem(UCVIPRewardStatus sta) {
        SetStatus(sta);
    }
    //根据状态去设置UI
    void SetStatus(UCVIPRewardStatus sta) {
        // Work is skipped when the status is unchanged. mStatus starts as None, so the first real
        // status always applies. CantReward and CanReward both show the button and hide the
        // marker; only HaveReward swaps them. A None status toggles no objects but is still
        // stored.
        if (mStatus != sta) {
            switch ( sta ) {
                case UCVIPRewardStatus.CantReward:
                    mHaveReward.SetActive(false);
                    btn_getReward.gameObject.SetActive(true);
                    break;
                case UCVIPRewardStatus.CanReward:
                    mHaveReward.SetActive(false);
                    btn_getReward.gameObject.SetActive(true);
                    break;
                case UCVIPRewardStatus.HaveReward:
                    mHaveReward.SetActive(true);
                    btn_getReward.gameObject.SetActive(false);
                    break;
            }
            mStatus = sta;
        }
    }

    void OnClick_viewDetails() {
        UCVIPInfo info = UCVIPData.getInstance().GetUCVIPInfo(mLevel);
        // Cached rewards for this level open the reward window at once. Otherwise the details are
        // requested and the row waits for the success or failure reply, without opening any window
        // here.
        if (info != null && info.mRewardItems != null)
        {
            RewardWndParam param = new RewardWndParam();//new一个奖励物品窗口的参数
            string[] ReservedData = new string[2] { "" + info.mLevel, "" + info.mLowLevel };//为tips文字提供参数
            param.m_ReservedData = ReservedData;//把tips文字需要的参数放到奖励窗口参数里面
            param.m_type = RewardWndType.UCVIPReward;//设置奖励窗口类型（不同类型ok按钮功能不同）
            param.m_rewards = info.mRewardItems;//把奖励物品传进去
            UIMgr.ShowUISync(UIFlag.UI_Reward, param);//打开奖励窗口

        } else {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetUCVIPRewardDetail {
                UCVIPlevel = mLevel
            });
            MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail });
        }

    }
    void OnClick_getReward() {
        // The claim request carries only the level, and the row waits for either the success or
        // the failure reply type.
        NetworkMgr.SendMsg(new GameMsg_C2S_GetUCVIPReward {
            UCVIPlevel = mLevel
        });
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GainUCVIPRewardSuc, GameMsgType.MSG_S2C_GainUCVIPRewardFail});
    }


}
