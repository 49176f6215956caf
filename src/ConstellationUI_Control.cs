/*
 * Drives the constellation matching lobby window. The window stores itself as the static instance
 * in OnAwake and clears it in OnDestroyEx, so ConstellationControl returns it only while it
 * exists. Server replies arrive through four handlers registered in Start: a match success opens
 * the question panel with the first question, and match, room-creation and room-entry failures
 * show tips. ShowMatchSucUI shows the matched-partner panel, whose photo textures are released on
 * hide. Leaving the lobby sends a quit message, drops the lobby data and returns to the world UI.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Amusement;

public class ConstellationUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_CountLabel;
    [SerializeField]
    private ConstellationUI_MatchSucUI m_MatchUI;
    [SerializeField]
    private UILabel m_MinuteLabel;
    [SerializeField]
    private UILabel m_SecondLabel;
    [SerializeField]
    GameObject block;
    [SerializeField]
    UILabel m_communicationLabel;
    [SerializeField]
    private QuestionController question;
    private static ConstellationUI_Control mInstance = null;
    public static ConstellationUI_Control ConstellationControl
    {
        get { return mInstance; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Both sub-panels start hidden on every show; they reopen only through ShowMatchSucUI and
        // the match-success handler.
        m_MatchUI.gameObject.SetActive(false);
        question.gameObject.SetActive(false);
        m_communicationLabel.text = SystemTips.GetTipsContent("ConstellationMatch_Waiting");
        // The blocking tip layer covers the window only on the first lobby entry; HideBlockUI
        // removes it.
        if (ConstellationLobbyData.FirstEnter)
        {
            block.SetActive(true);
        }
        else
        {
            block.SetActive(false);
        }
        
        // Shows remaining over maximum uses, e.g. 2 left of 5 reads "2/5".
        m_CountLabel.text = ConstellationLobbyData.NLeftUseCount + "/" + ConstellationLobbyData.NMaxUseCount;
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Releases the small photos of both roles last loaded by the match panel.
        m_MatchUI.ReleaseTexture();
        base.OnHideWnd();
    }

    public override void OnAwake()
    {
        mInstance = this;
        base.OnAwake();
    }

    public override void OnDestroyEx()
    {
        mInstance = null;
        base.OnDestroyEx();
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ConstellationMatchFail, OnMatchFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_CreatingRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_EnterAmusementRoomFail, OnEnterRoomFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ConstellationMatchSuc, OnConstellationMatchSuc);
    }

    public void ShowMatchSucUI()
    {
        m_MatchUI.gameObject.SetActive(true);
        // The coroutine runs on this window, not on the match panel, and reads the match info
        // already stored in ConstellationLobbyData.
        StartCoroutine(m_MatchUI.InitMatchData(ConstellationLobbyData.CMatchSucInfo));
    }

    public void HideBlockUI()
    {
        block.SetActive(false);
    }

    private void OnMatchFail(GameMsgBase msg)
    {
        GameMsg_S2C_ConstellationMatchFail netMsg = msg as GameMsg_S2C_ConstellationMatchFail;
        string strResult = string.Empty;
        // Closed and over-limit errors use a separate tip key with the "_InLobby" suffix. A
        // too-low level fills the tip with the minimum role level. Any other error string is used
        // as the tip key as it is.
        if (netMsg.m_strError == "ConstellationMatch_Closed")
        {
            strResult = SystemTips.GetTipsContent(netMsg.m_strError + "_InLobby");
        }
        else if (netMsg.m_strError == "ConstellationMatch_Level_Too_Low")
        {
            strResult = SystemTips.GetTipsContent(netMsg.m_strError, new string[] { string.Empty, ConstellationLobbyData.MinRoleLevel.ToString() });
        }
        else if (netMsg.m_strError == "ConstellationMatch_Exceed_Limit")
        {
            strResult = SystemTips.GetTipsContent(netMsg.m_strError + "_InLobby");
        }
        else
        {
            strResult = SystemTips.GetTipsContent(netMsg.m_strError);
        }
        // The tip is shown by the current scene's ConstellationScene; with no current scene the
        // error is dropped.
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.GetComponent<ConstellationScene>().ShowErrorTips(strResult);
        }
    }

    private void OnCreateRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateRoomFail netMsg = (GameMsg_S2C_CreateRoomFail)msg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(netMsg.m_strError), null);
    }

    private void OnConstellationMatchSuc(GameMsgBase msg)
    {
        question.gameObject.SetActive(true);
        // Always starts with question 0; QuestionController steps through the rest itself.
        question.UpdatePanel(ConstellationLobbyData.questionInfos[0]);
    }

    private void OnEnterChattingRoom()
    {
        GameMsg_C2S_EnterConstellationRoom msg = new GameMsg_C2S_EnterConstellationRoom();
        NetworkMgr.SendMsg(msg);
    }

    private void OnClickBackBtn()
    {
        // Sends the quit request, then clears the local lobby data before starting the return to
        // the world UI.
        GameMsg_C2S_QuitConstellationLobby msg = new GameMsg_C2S_QuitConstellationLobby();
        NetworkMgr.SendMsg(msg);

        ConstellationLobbyData.DestroyConstellationLobby();
        BackToWorldData data = new BackToWorldData();
        // The return coroutine runs on MainCoroutine.mainCoroutine rather than on this window.
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, data));
    }

    private void OnEnterRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail netmsg = (GameMsg_S2C_EnterAmusementRoomFail)msg;
        string strTips = SystemTips.GetTipsContent(netmsg.m_strError);
        // BackToWorld runs when the OK box is confirmed.
        TipsBoxMgr.ShowOKTipsBox(strTips, BackToWorld);
    }

    private void BackToWorld()
    {
        // Leaves the lobby only after RequestTryEnterRoom in the match panel has set m_isMatchSuc.
        // The flag is reset first, so a repeated confirmation does not send a second quit.
        if (ConstellationLobbyData.m_isMatchSuc)
        {
            ConstellationLobbyData.m_isMatchSuc = false;
            OnClickBackBtn();
        }
    }

    public void ShowTime()
    {
        // LeftOpenTime is truncated to whole seconds, e.g. 125.7 becomes 125, shown as "02"
        // minutes and "05" seconds.
        int time = (int)ConstellationLobbyData.LeftOpenTime;
        int minute = time / 60;
        int second = time % 60;
        m_MinuteLabel.text = minute.ToString("D2");
        m_SecondLabel.text = second.ToString("D2");
    }

    void OnBlockClickEvent()
    {
        // Forwards the tip click to the scene's ConstellationScene, only when both the current
        // scene and that component exist.
        if (CSceneBehaviour.Current != null)
        {
            ConstellationScene s = CSceneBehaviour.Current.GetComponent<ConstellationScene>();
            if (s != null)
            {
                s.OnClickFirstEnterTip();
            }
        }
    }
}
