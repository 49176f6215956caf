using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupChallenge;
using UnityEngine;

/// <summary>
/// The dance group challenge (UIFlag.UI_DanceGroupChallenge), opened from the group's window: the stages
/// (DanceGroup_ChallengeStorey), the chosen one's details (DanceGroup_ChallengeInfo), the start of its match and
/// the take-reward panel.
/// </summary>
public class DanceGroup_ChallengeWnd : UIWnd
{
    [SerializeField]
    private DanceGroup_ChallengeStorey m_Storey;

    [SerializeField]
    private DanceGroup_ChallengeInfo m_Info;

    [SerializeField]
    private DanceGroup_ChallengeGetReward m_GetReward;

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes, OnStoreyInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestStartChallengeRes, OnStartChallengeRes);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_GetReward.gameObject.SetActive(false);
        m_Info.ClearChallengeInfo();
        m_Storey.ClearStorey();
        m_Storey.InitStorey();
        base.OnShowWnd(wndData);
    }

    void OnStoreyInfoRes(GameMsgBase msg)
    {
        m_Info.InitChallengeInfo(((GameMsg_S2C_RequestChallengeStoreyInfoRes)msg).m_StoreyInfo);
    }

    /// <summary>
    /// Success is MainLogic's: the match starts; a refusal is told here.
    /// </summary>
    void OnStartChallengeRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestStartChallengeRes res = (GameMsg_S2C_RequestStartChallengeRes)msg;
        if (res.m_nErrorType != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Challenge_StartRes_" + res.m_nErrorType));
        }
    }

    void OnClickChallengeBtn()
    {
        if (m_Info.CurStoreyInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestStartChallenge() { m_nStoreyIndex = m_Info.CurStoreyInfo.m_nStoreyIndex });
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestStartChallengeRes);
        }
    }

    void OnClickRewardBtn()
    {
        m_GetReward.ShowGetReward();
    }

    void OnClickCloseBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_MyDanceGroup, null, UIID);
    }
}
