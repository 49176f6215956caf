/*
 * Window that rebuilds its welfare list whenever it is shown and whenever any of four server
 * messages arrives. Every rebuild asks for no jump, so the list scroll is reset. Closing hides the
 * window and broadcasts a guide-arrow message that needs no listener.
 */
using UnityEngine;
using LoveDance.Client.Network;

public class Welfare_Control : UIWnd
{

    [SerializeField]
    private GameObject m_WelfareContent;

    [SerializeField]
    private WelfareItemList m_WelfareList;

    [SerializeField]
    private Transform m_NewGuideCloseDock;


    public override void OnShowWnd(WndData wndData)
    {
        // The list is filled before the base show logic runs.
        InitWnd();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    private void InitWnd()
    {
        //刷新福利列表
        if (m_WelfareList != null)
        {
            // With needJump false, curWelType has no effect on the scroll.
            EWelfareType curWelType = EWelfareType.None;
            bool needJump = false;
            m_WelfareList.InitWelfareList(needJump, curWelType);
        }
    }

    private void Start()
    {
        // All four handlers ignore the message content and simply rebuild the list.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMothersDayRewardSuc, ReFreshInitWnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncSportRewardsState, ReFreshInitWnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshGourmetState, ReFreshInitWnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_WelfareInfoNotify, ReFreshInitWnd);
    }

    private void ReFreshInitWnd(LoveDance.Client.Network.GameMsgBase msg)
    {
        InitWnd();
    }

    private void OnClick_Close()
    {
        UIMgr.HideUI(UIID);
        LoveDance.Client.Common.Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow", LoveDance.Client.Common.Messengers.MessengerMode.DONT_REQUIRE_LISTENER);
    }


}
