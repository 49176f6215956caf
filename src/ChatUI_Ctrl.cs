/*
 * Runs the full chat window: it lays out the send input for the chosen send channel, filters the
 * big message list by a screen channel, sends text and recorded voice messages, and keeps friend,
 * play-mate and chat-mate lists current. Server messages registered in Start only set flags or
 * call refresh methods; Update then rebuilds the big list at most once every six frames. OnShowWnd
 * needs a ChatWndParam and applies its channel first, because the voice and horn controls are then
 * set up from m_CurSendChannel. Voice playback pauses and restores scene audio, and a new-player
 * guide places arrows on the channel, input, send and close controls while the horn guide step is
 * running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using HutongGames.PlayMaker;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Data.GeneEffect;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Network.RedEnvelope;
using LoveDance.Client.Logic.RedEnvelope;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

/// <summary>
/// Window controller for the chat UI; the last instance to run OnAwake is published through
/// Singletion until OnDestroyWnd clears it.
/// </summary>
public class ChatUI_Ctrl : UIWnd
{
    #region ====变量成员====

    [SerializeField]
    private ChatUI_MotionCtrl chatUI_MotionCtrl = null;
    [SerializeField]
    private UIInput m_TxtInput = null;    
    [SerializeField]
    private UILabel m_PrivateNameLabel = null;    
    [SerializeField]
    private ChatUI_ScreenList bigWindowRecord = null;    
    [SerializeField]
    private UILabel channelLabel = null;        
    [SerializeField]
    private PlayMakerFSM pFSMChannelBtn = null;    
    [SerializeField]
    private UICheckboxExtern complexCheckBox = null;    
    [SerializeField]
    private UICheckboxExtern m_PrivateCheckBox = null;    
    [SerializeField]
    private UICheckboxExtern myFriendCheckBox = null;    
    [SerializeField]
    private UICheckboxExtern m_PlayMateCheckBox = null;    
    [SerializeField]
    private UICheckboxExtern m_ChatPlayerCheckBox = null;    
    [SerializeField]
    private FriendUI_OptionList optionSocial = null;    
    [SerializeField]
    private FriendUI_OptionList optionChat = null;    
    [SerializeField]
    private ChatUI_PlayerList chatUI_PlayerList = null;    
    [SerializeField]
    private ChatUI_VoiceCtrl m_VoiceRecord = null;    
    [SerializeField]
    private ChatUI_HornTypeCtrl m_HornTypeCtrl = null;    
    [SerializeField]
    private UISprite m_InputBackground = null;    
    [SerializeField]
    private UILabel m_InputLabel = null;           
    /// <summary>
    /// Background x scale and label line width used when the input is in its normal width mode;
    /// SencInputState picks between these and the horn pair below.
    /// </summary>
    [SerializeField]
    private float m_OrgBackLength = 0;    
    [SerializeField]
    private int m_OrgLabelLength = 0;    
    [SerializeField]
    private ChatUI_BrushCtrl m_BrushCtrl = null;    
    [SerializeField]
    private PlayMakerFSM m_SelectFsm = null;          
    /// <summary>
    /// Background x scale and label line width used by SencInputState when its argument is false,
    /// as for the World channel.
    /// </summary>
    [SerializeField]
    private float m_HornBackLength = 0;    
    [SerializeField]
    private int m_HornLabelLength = 0;    
    [SerializeField]
    private UIPanel m_bigWindowPanel = null;
    [SerializeField]
    private Transform m_NewGuideTypeDock = null;
    [SerializeField]
    private Transform m_NewGuideHornDock = null;
    [SerializeField]
    private Transform m_NewGuideInputDock = null;
    [SerializeField]
    private Transform m_NewGuideSendDock = null;
    [SerializeField]
    private Transform m_NewGuideCloseDock = null;
    [SerializeField]
    private SwingAnimation_Control m_SwingAniRedEnvelope = null;

    /// <summary>
    /// Pixel width above which the private-chat name prefix is truncated by ErgodicNameLength.
    /// </summary>
    [SerializeField]
    private int m_PrivateNameLength = 110;

    /// <summary>
    /// Parameters of the current chat target; the private recipient id and name are read from here
    /// when sending.
    /// </summary>
    private ChatWndParam m_CurChatData = null;
    
    /// <summary>
    /// Channel that outgoing messages go to; set only in SetSendInputState.
    /// </summary>
    private ChatChannel m_CurSendChannel;    
    
    /// <summary>
    /// Channel whose messages the big window shows; None means every channel and is the value used
    /// by the complex checkbox.
    /// </summary>
    private ChatChannel m_CurScreenChannel = ChatChannel.None;

    /// <summary>
    /// Which player list tab is active, so list update replies only redraw the tab that is showing.
    /// </summary>
    private FriendType m_curFriendType = FriendType.FriendList;

    private static ChatUI_Ctrl m_Singletion = null;

    /// <summary>
    /// Input label width and name-to-input x offset captured in OnAwake, so the private name prefix
    /// can be added and removed without the layout drifting.
    /// </summary>
    private int m_txtOrgLineWidth = 0;

    private float m_TxtOrgPoxX = 0;

    /// <summary>
    /// Set by incoming chat and whisper messages and cleared by Update after one refresh, so a
    /// burst of messages costs one list rebuild.
    /// </summary>
    private bool m_NeedRefresh = false;

    /// <summary>
    /// Position in m_RecentChatList shown by the next press of the last-chat button; -1 while the
    /// list is empty.
    /// </summary>
    private int m_RecentChatIndex = -1;

    /// <summary>
    /// Sent text messages, at most five, oldest first.
    /// </summary>
    private List<RecentChatInfo> m_RecentChatList = new List<RecentChatInfo>();

    /// <summary>
    /// Recording length in seconds as the string received by OnCaptureSec, read later by
    /// OnCaptureUrl.
    /// </summary>
    private string m_VoiceSec = string.Empty;

    /// <summary>
    /// True while the input is in voice mode; text sending, the emotion panel and recent-chat
    /// recall are blocked then.
    /// </summary>
    private bool m_IsOpenVoice = false;

    /// <summary>
    /// Content item whose voice is playing, compared by VoiceUrl to make a second press on the same
    /// item stop playback.
    /// </summary>
    private ChatUI_ContentItem m_CurContentItem = null;

    /// <summary>
    /// Guide arrow flags that stop Update from reattaching the same arrow every frame.
    /// </summary>
    private bool m_ShowSendGuideArrow = false;

    private bool m_ShowInputGuideArrow = false;

    private bool m_ShowCloseGuideArrow = false;

    public static ChatUI_Ctrl Singletion { get { return m_Singletion; } }

    /// <summary>
    /// Whether the player's current style allows voice in the Current channel; worked out from
    /// CanVoiceInCur when the window is shown.
    /// </summary>
    private bool m_bCanVoiceInCurChannel = false;

    /// <summary>
    /// Clip range and local position of the big window panel as they were at wake, restored by
    /// ResetBigWindowPanel when the screen channel changes.
    /// </summary>
    private Vector4 m_Range = Vector4.zero;

    private Vector2 m_Pos = Vector2.zero;

    #endregion

    #region ====构造释构====

    public override void OnAwake()
    {
        if (m_bigWindowPanel != null)
        {
            // Saved before any scrolling so each channel switch can return the list to its
            // starting view.
            m_Range = m_bigWindowPanel.clipRange;
            m_Pos = (Vector2)m_bigWindowPanel.transform.localPosition;
        }
        m_txtOrgLineWidth = m_TxtInput.label.lineWidth;

        // Horizontal offset between the private name label and the input; the input label is moved
        // to this offset plus the name width.
        m_TxtOrgPoxX = m_PrivateNameLabel.transform.localPosition.x - m_TxtInput.transform.localPosition.x;

        base.OnAwake();

        // The singleton is published only after the base wake has run and the layout values have
        // been captured.
        m_Singletion = this;
    }

    public override void OnDestroyWnd()
    {
        // Autospeech settings are written out before the window goes away.
        ChatData.SaveAutoSpeech();

        m_Singletion = null;
    }

    #endregion

    #region ====系统函数====

    /// <summary>
    /// Registers every network handler once for the life of the object; the handlers only mark
    /// flags or refresh lists, so they are safe to receive while the window is hidden.
    /// </summary>
    private void Start()
    {
        //聊天信息接收消息
        // 聊天信息
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Chat, OnRecvChat);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Whisper, OnRecvWhisper);        
        // 列表更新相关
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUC, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DeleteFriend_Suc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_ADDBLACKLISTSUCC, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AddtoPlayList_Suc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RemovefromPlayList_Suc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_AddtoDanceList_Suc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RemovefromDanceList_Suc, OnUpdateFriendResult);   
        // 聊天页面数据更新
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_Disconnect, OnDisconnect);

        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_UpdateRedEnvelopeNum, OnUpdateRedEnvelopeNum);
        // Red envelope count changes and player style messages all lead to the same button
        // refresh.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_PlayerStyleOutSide, OnUpdateRedEnvelopeNum);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_PlayerStyleWeddingOutSide, OnUpdateRedEnvelopeNum);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_PlayerStyleAmusement, OnUpdateRedEnvelopeNum);
    }

    private void Update()
    {
        // Refresh is throttled to frames divisible by six, so at 60 frames per second a pending
        // refresh waits at most about a tenth of a second.
        if ((Time.frameCount % 6 == 0) && m_NeedRefresh)
        {
            bigWindowRecord.RefreshBigWindowList(m_CurScreenChannel);
            m_NeedRefresh = false;
        }

        // 状态小于4并且属于喇叭步骤并且为世界频道时显示引导箭头
        if (NewGuideData.m_GuideQuestState < 4)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
            {
                if (m_CurSendChannel == ChatChannel.World)
                {
                    if (m_InputLabel.text.Length > 1 && !m_ShowSendGuideArrow)
                    {
                        m_ShowSendGuideArrow = true;
                        m_ShowInputGuideArrow = false;
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSendDock, GuideArrow.GuideArrowDir.R2L);
                    }
                    else if (m_InputLabel.text.Length < 1 && !m_ShowInputGuideArrow)
                    {
                        m_ShowSendGuideArrow = false;
                        m_ShowInputGuideArrow = true;
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideInputDock, GuideArrow.GuideArrowDir.R2L);
                    }
                }
            }
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Paired with the RemoveListener in OnHideWnd so the close-arrow handler is subscribed
        // only while the window is visible.
        Messenger.AddListener("NewGuide_ShowGuideArrow_ChatUseHorn", ShowNewGuideArrow_Close);

        m_bCanVoiceInCurChannel = false;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // Worked out before ChangeSendInput runs below, because the input width for the
            // Current channel depends on this value.
            m_bCanVoiceInCurChannel = CanVoiceInCur(player.CurrentStyle);
        }

        // Each show starts in text mode with the emotion panel and both option lists closed.
        SwitchToVoiceState(false);

        if (chatUI_MotionCtrl != null)
        {
            chatUI_MotionCtrl.IsShow = false;
        }

        if (optionSocial != null)
        {
            optionSocial.HideObject();
        }
        
        if (optionChat != null)
        {
            optionChat.HideObject();
        }        

        if (wndData != null && wndData.ExData != null)
        {
            // ExData is cast directly, so anything other than a ChatWndParam throws here.
            m_CurChatData = (ChatWndParam)wndData.ExData;

            // 私聊的频道比较特殊，要携带数据进来，所以这里特殊处理一下
            if (m_CurChatData.m_Channel != ChatChannel.Private)
            {
                // ChangeSendInput lays out the input first and SetSendInputState then stores the
                // channel and resets the recent-chat index.
                ChangeSendInput(m_CurChatData.m_Channel, null);
                SetSendInputState(m_CurChatData.m_Channel);

                // An unchecked box is checked gradually; when it is already checked the screen
                // handler is called directly so the complex (None) filter is still applied.
                if (!complexCheckBox.isChecked)                
                {
                    complexCheckBox.CheckedGradually = true;
                }
                else
                {
                    OnScreenComplexChannel(true);
                }
            }
            else
            {
                channelLabel.text = SystemTips.GetTipsContent("Chat_SiLiao");

                // The prefix shows the friend's display name, falling back to the name carried in
                // the parameters.
                ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(m_CurChatData.m_RoleId, m_CurChatData.m_Name));//聊天输入的那个区域给出提示
                SetSendInputState(ChatChannel.Private);

                if (!m_PrivateCheckBox.isChecked)
                {
                    m_PrivateCheckBox.CheckedGradually = true;
                }
                else
                {
                    OnScreenPrivateChannel(true);
                }
            }
        }
        else
        {
            Debug.LogError("ChatWndParam can not be null.");
        }

        // The friend tab is always the one selected on show, with the same checked or
        // call-directly pattern as the channel boxes.
        if (!myFriendCheckBox.isChecked)
        {
            myFriendCheckBox.CheckedInstantly = true;
        }
        else
        {
            OnFriendCheckEvent(true);
        }        

        if (m_VoiceRecord != null)
        {            
            // Uses m_CurSendChannel, which SetSendInputState has just set from the parameters.
            m_VoiceRecord.Init(m_CurSendChannel, m_bCanVoiceInCurChannel);
        }

        m_HornTypeCtrl.Init(m_CurSendChannel);

        UpdateRedEnvelopeState();

        // Asks the server for the current red envelope count; the reply arrives at
        // OnUpdateRedEnvelopeNum.
        GameMsg_C2S_GetCanGetRedEnevlopeNum packetBuilderInstance = new GameMsg_C2S_GetCanGetRedEnevlopeNum();    //创建协议，发送信息给服务器，请求当前角色的红包信息
        NetworkMgr.SendMsg(packetBuilderInstance);
        

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Voice is allowed in the Current channel only for the Room, Studio, WeddingOut and Amusement
    /// styles.
    /// </summary>
    private bool CanVoiceInCur(PlayerStyleType type)
    {
        if (type == PlayerStyleType.Room ||
            type == PlayerStyleType.Studio ||
            type == PlayerStyleType.WeddingOut ||
            type == PlayerStyleType.Amusement)
        {
            return true;
        }

        return false;
    }

    public override void OnHideWnd()
    {
        // Clears unsent text, stops recording UI and voice playback, and restores scene audio
        // before hiding.
        m_TxtInput.text = string.Empty;

        if (m_VoiceRecord != null)
        {            
            m_VoiceRecord.OnHideUI();
        }

        ResetVoice();

        // Removes guide arrows and broadcasts the guide event so the guide can go on elsewhere.
        HideNewGuideArrow();

        Messenger.RemoveListener("NewGuide_ShowGuideArrow_ChatUseHorn", ShowNewGuideArrow_Close);

        base.OnHideWnd();
    }

    #endregion

    #region ====接收消息====

    private void OnRecvChat(GameMsgBase pMsgBase)
    {
        // Any chat marks the big list for the next throttled refresh in Update.
        m_NeedRefresh = true;
        GameMsg_S2C_Chat msg = (GameMsg_S2C_Chat)pMsgBase;
        if (msg.m_nChannel == (int)ChatChannel.World)
        {
            // A World chat may bring a new chat mate, so the chat-mate list is asked for again; a
            // System chat instead refreshes the horn hint.
            RequesGetTempPlayers(FriendTempType.ChatMate);
        }
        
        else if (msg.m_nChannel == (int)ChatChannel.System)
        {
            m_BrushCtrl.RefreshHornHint();
        }
    }

    private void OnRecvWhisper(GameMsgBase pMsgBase)
    {
        m_NeedRefresh = true;
        RequesGetTempPlayers(FriendTempType.ChatMate);
    }

    private void OnUpdateFriendResult(GameMsgBase pGameMsg)
    {
        // Every friend list change reply redraws only when the friend tab is active.
        UpdateRecordList(FriendType.FriendList);
    }

    private void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc msg = (GameMsg_S2C_GetTempListPlayerOnlineInfoSuc)pMsg;

        FriendTempType sendType = (FriendTempType)msg.m_nListType;

        // Success and failure replies both redraw the matching tab; other list types are ignored.
        switch (sendType)
        {
            case FriendTempType.ChatMate:
                {
                    UpdateRecordList(FriendType.ChatFriend);
                }
                break;
            case FriendTempType.PlayMate:
                {
                    UpdateRecordList(FriendType.PlayerMate);
                }
                break;
        }
    }

    private void OnTempPlayerFail(GameMsgBase pMsg)
    {
        // A failed reply still redraws, so the list shows its current cached state rather than
        // staying unchanged.
        GameMsg_S2C_GetTempListPlayerOnlineInfoFail msg = (GameMsg_S2C_GetTempListPlayerOnlineInfoFail)pMsg;

        FriendTempType sendType = (FriendTempType)msg.m_nListType;

        switch (sendType)
        {
            case FriendTempType.ChatMate:
                {
                    UpdateRecordList(FriendType.ChatFriend);
                }
                break;
            case FriendTempType.PlayMate:
                {
                    UpdateRecordList(FriendType.PlayerMate);
                }
                break;
        }
    }
    #endregion

    #region ====处理事件列表====

    // 供外界
    public void UpdateRecordList(FriendType fType)
    {
        // 好友添加或删除后 UI刷新
        if (m_curFriendType == fType)
        {
            if (chatUI_PlayerList != null)
            {
                // Does nothing unless fType is the tab now showing, so replies for another tab
                // never overwrite the visible list.
                chatUI_PlayerList.InitList(m_curFriendType);
            }            
        }
    }    

    // 返回键
    private void OnSubBackBtn()
    {
        UIMgr.HideUI(UIID);
    }

    // 表情按钮
    private void OnSubmitEmotionButton()
    {
        // 语音模式下不可打开表情面板
        if (m_IsOpenVoice)
        {
            return;
        }

        if (chatUI_MotionCtrl != null)
        {
            // Toggles the emotion panel; the panel stays closed in voice mode.
            if (chatUI_MotionCtrl.IsShow)
            {
                chatUI_MotionCtrl.IsShow = false;
            }
            else
            {
                chatUI_MotionCtrl.IsShow = true;
            }
        }
        else
        {
            Debug.LogError("Can not find ChatUI_MotionCtrl script!");
        }
    }

    // 清空按钮
    private void OnCleanChatClickEvent()
    {
        //温馨提示：确定清空{0}{1}聊天消息吗？
        string tipInfo = SystemTips.GetTipsContent("Chat_CleanupTip", string.Empty, GetScreenChannelTips(m_CurScreenChannel));
        TipsBoxMgr.ShowYesNoTipsBox(tipInfo, CleanChatContent, null);
    }

    // 接受表情code
    public void SetEmotionCode(int code)
    {
        // The code is wrapped in hash marks, so code 12 appends "#12#"; DontRequireReceiver keeps
        // this silent if no component handles Append.
        m_TxtInput.gameObject.SendMessage("Append", "#" + code + "#", SendMessageOptions.DontRequireReceiver);
    }

    // 最近聊天
    private void OnSubmitLastChatButton()
    {
        // Steps backwards through sent messages and wraps: with three entries and index 2, presses
        // show entries 2, 1, 0, then 2 again; with an empty list the index is -1 and nothing
        // happens.
        if (!m_IsOpenVoice)
        {
            if (m_RecentChatIndex < m_RecentChatList.Count
                && m_RecentChatIndex >= 0)
            {
                m_TxtInput.text = m_RecentChatList[m_RecentChatIndex].m_Text;
                m_RecentChatIndex--;

                if (m_RecentChatIndex <= -1)
                {
                    m_RecentChatIndex = m_RecentChatList.Count - 1;
                }
            }
        }
    }    

    // 发送消息
    private void SendChatMsg(string sendText, bool isVoice)
    {
        byte nColor = 0;

        
        // Item checks run before the empty-text check; a missing item opens a buy prompt and the
        // message is not sent.
        if (m_CurSendChannel == ChatChannel.Global)
        {
            // The item id tested here is also the id passed to the mall cart if the player agrees
            // to buy.
            if (ChatUI_Util.ItemExistChecking(32001) == 0)
            {
                //温馨提示：您没有小喇叭道具，暂时不能发送小喇叭,现在去购买吗？
                TipsBoxMgr.ShowYesNoTipsBox(
                    SystemTips.GetTipsContent("Chat_HasNoSmallSpeaker"),
                    SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (uint)32001, null, null);
                return;
            }
        }
        else if (m_CurSendChannel == ChatChannel.World)
        {
            // The required horn item comes from the currently selected horn type; with no horn
            // info the fixed big horn item from ChatUI_BrushCtrl is checked instead.
            ChatHornInfo hornInfo = EffectInfoMgr.GetChatHornInfoByType(m_HornTypeCtrl.CurrentType);
            if (hornInfo != null)
            {
                if (ChatUI_Util.ItemExistChecking(hornInfo.m_HornItemID) == 0)
                {
                    //温馨提示：您没有{0}，暂时不能发送大喇叭，现在去购买{1}吗？
                    CItemInfo hornItem = ItemDataMgr.GetByID(hornInfo.m_HornItemID);
                    // The buy prompt and early return only happen when the item definition is
                    // found.
                    if (hornItem != null)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(
                            SystemTips.GetTipsContent("Chat_HasNoBigSpeaker_Effect", string.Empty, hornItem.m_strName),
                            SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, hornInfo.m_HornItemID, null, null);

                        return;
                    }
                }
            }
            else
            {
                //温馨提示：您没有大喇叭道具，暂时不能发送大喇叭，现在去购买吗？
                if (ChatUI_Util.ItemExistChecking(ChatUI_BrushCtrl.BigHornItem) == 0)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(
                        SystemTips.GetTipsContent("Chat_HasNoBigSpeaker"),
                        SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, ChatUI_BrushCtrl.BigHornItem, null, null);

                    return;
                }
            }
        }

        uint nRecvID = 0;
        string RecvRoleName = string.Empty;
        // Empty text gives a system hint instead of a network message.
        if (string.IsNullOrEmpty(sendText))
        {
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Chat_EmptyChat"));
            return;
        }

        // Only the Private channel sends a nonzero recipient id; every other channel sends 0 but
        // still passes the stored name.
        if (m_CurChatData != null && m_CurSendChannel == ChatChannel.Private)
        {
            nRecvID = m_CurChatData.m_RoleId;
            RecvRoleName = m_CurChatData.m_Name;
        }
        else
        {
            nRecvID = 0;
            RecvRoleName = m_CurChatData.m_Name;
        }
        SendChatMsg(sendText, CommonLogicData.MainPlayerID, nRecvID, RecvRoleName, nColor,
            m_CurSendChannel, isVoice);
    }

    private void OnSendBtnSubmit()
    {
        if (!m_IsOpenVoice)
        {
            SendChatMsg(m_TxtInput.text, false);
            m_TxtInput.text = string.Empty;

            m_TxtInput.gameObject.SendMessage("RestoreLabel", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnGotoMallCart(object idObj)
    {
        // The object must box a uint, since unboxing to uint fails for any other boxed type; all
        // callers here pass uint ids.
        uint id = (uint)idObj;
        int itemType = (int)CartControl.CartType.ITEM;
        List<uint> itemlist = new List<uint>();
        itemlist.Add(id);                           //将大喇叭的ID存到List中;
        CartControl.CallMallCart((CartControl.CartType)itemType, itemlist);
    }

    /// <summary>
    /// Builds and sends the chat packet, only for nonempty text, a nonzero sender and channel
    /// values from 1 to 7.
    /// </summary>
    private void SendChatMsg(string str, uint nSenderID, uint nRecvID, string RecvRoleName,
        byte nColor, ChatChannel nChannel, bool isVoice)
    {
        if ((!string.IsNullOrEmpty(str)) && nSenderID > 0 && (int)nChannel < 8 && (int)nChannel > 0)
        {
            GameMsg_C2S_Chat packetBuilderInstance = new GameMsg_C2S_Chat();
            // The currently selected horn type is sent with every message, whatever the channel.
            packetBuilderInstance.SetInfo(ref packetBuilderInstance, nSenderID, nRecvID, nColor, (byte)nChannel, str, isVoice, m_HornTypeCtrl.CurrentType);

            // Voice messages are left out of the recent list, so recall never brings back a voice
            // link.
            if (!isVoice)
            {
                AddRecentChatList(str, nChannel, nRecvID, RecvRoleName);
            }

            NetworkMgr.SendMsg(packetBuilderInstance);

            // Records the last send channel and horn type together with the current target in
            // ChatData.
            ChatData.m_CurrentChatParam = new ChatWndParam
            {
                m_Name = m_CurChatData.m_Name,
                m_RoleId = m_CurChatData.m_RoleId,
                m_Text = m_CurChatData.m_Text,
                m_Channel = nChannel,
                m_HornType = m_HornTypeCtrl.CurrentType,
            };
        }
    }

    private void AddRecentChatList(string str, ChatChannel nChannelID, uint nRecvID, string recvRoleName)
    {
        // Keeps at most five entries by removing the oldest before adding; the sixth message
        // pushes out the first.
        if (m_RecentChatList.Count >= 5)
        {
            m_RecentChatList.RemoveAt(0);
        }

        RecentChatInfo m_RecentChat = new RecentChatInfo();
        {
            m_RecentChat.m_Text = str;
            m_RecentChat.m_PrivateName = recvRoleName;
            if (nChannelID == ChatChannel.Private)
            {
                m_RecentChat.m_PrivateName = recvRoleName;
            }
        }

        m_RecentChatList.Add(m_RecentChat);

        // Points recall at the newest entry, so the next last-chat press shows the message just
        // sent.
        m_RecentChatIndex = m_RecentChatList.Count - 1;
    }

    /// <summary>
    /// Public refresh of both the big window and the small chat window, if that window exists.
    /// </summary>
    public void ShowChatContent()
    {
        if (bigWindowRecord != null)
        {
            bigWindowRecord.RefreshBigWindowList(m_CurScreenChannel);
        }

        if (ChatUI_HSCtrl.m_Singletion != null)
        {            
            ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList();
        }       
    }

    #endregion

    #region ====私聊列表互动====
    private void CleanChatContent()
    {
        // Only the cache for the channel being screened is cleared; with None that is the combined
        // view.
        ChatData.ClearChatCache(m_CurScreenChannel);

        if (bigWindowRecord != null)
        {
            // Voice playback is stopped and scene audio restored before the list is rebuilt.
            ResetVoice();

            bigWindowRecord.RefreshBigWindowList(m_CurScreenChannel);
        }

        if (ChatUI_HSCtrl.m_Singletion != null)
        {
            ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList();

            // The horn list of the small window is refreshed as well.
            ChatUI_HSCtrl.m_Singletion.hornChatRecord.RefreshHornWindowList();
        }
    }    

    // 消息类型
    private void OnSendBigHornChannel()
    {
        // Each send channel button closes the dropdown and then applies the layout and the channel
        // in that order.
        CloseChannelList();
        ChangeSendInput(ChatChannel.World, null);
        SetSendInputState(ChatChannel.World);
    }

    private void OnSendSmallHornChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.Global, null);
        SetSendInputState(ChatChannel.Global);
    }

    private void OnSendCurrentChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.Current, null);
        SetSendInputState(ChatChannel.Current);
    }

    private void OnSendDanceChannel()
    {
        CloseChannelList();
        ChangeSendInput(ChatChannel.DanceGroup, null);
        SetSendInputState(ChatChannel.DanceGroup);
    }

    private void CloseChannelList()
    {
        // Sends the same OnClick event the channel button uses, so this toggles the dropdown state
        // machine.
        pFSMChannelBtn.Fsm.Event("OnClick");
    }

    private void OnClickCloseChannelList()
    {
        CloseChannelList();

        // After the toggle, a true "bool" variable in the state machine brings the guide arrow
        // back.
        FsmBool fsmBool = pFSMChannelBtn.FsmVariables.GetFsmBool("bool");
        if(fsmBool.Value)
        {
            ShowNewGuideArrow();
        }
    }

    private void OnScreenComplexChannel(bool isChecked)
    {
        // Only the checked event acts, so the uncheck event of the box being left does not change
        // the filter.
        if (isChecked)
        {
            ResetBigWindowPanel();

            AssembleChannelText(ChatChannel.None);
        }
    }

    private void OnScreenCurrentChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();

            AssembleChannelText(ChatChannel.Current);
        }
    }

    private void OnScreenHornChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();

            AssembleChannelText(ChatChannel.World);
        }
    }

    private void OnScreenPrivateChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();

            AssembleChannelText(ChatChannel.Private);
        }
    }

    private void OnScreenDanceChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();

            AssembleChannelText(ChatChannel.DanceGroup);
        }
    }

    /// <summary>
    /// Stores the screen channel used by Update, clearing and the tip text, then stops voice and
    /// rebuilds the list for that channel.
    /// </summary>
    private void AssembleChannelText(ChatChannel chatChannel)
    {        
        m_CurScreenChannel = chatChannel;
        
        if (bigWindowRecord != null)
        {
            ResetVoice();

            bigWindowRecord.RefreshBigWindowList(chatChannel);
        }
    }        
    #endregion 

    #region ====聊天按钮互动====
    /// <summary>
    /// Public entry that turns the input into a private chat with the given role, creating the
    /// parameter object if the window has none yet.
    /// </summary>
    public void SetInputText(ChatWndParam param)
    {
        if (m_CurChatData == null)
        {
            m_CurChatData = new ChatWndParam();
        }

        m_CurChatData.m_RoleId = param.m_RoleId;
        m_CurChatData.m_Name = param.m_Name;
        m_CurChatData.m_Channel = ChatChannel.Private;

        ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(m_CurChatData.m_RoleId, m_CurChatData.m_Name));
        SetSendInputState(ChatChannel.Private);

        // Puts keyboard focus on the input so the player can type at once.
        m_TxtInput.selected = true;

        if (m_VoiceRecord != null)
        {
            // 语音开启后传递私聊对象
            m_VoiceRecord.Init(ChatChannel.Private, m_bCanVoiceInCurChannel);
        }

        // The input width mode follows the global Voice function switch: true leads to the horn
        // widths, false to the normal widths.
        bool bTextOpen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
        SencInputState(!bTextOpen);
    }

    private void OnFriendCheckEvent(bool isChecked)
    {
        if (isChecked)
        {
            if (chatUI_PlayerList != null)
            {
                chatUI_PlayerList.InitList(FriendType.FriendList);
                // The friend list is built from local data; the mate tabs below ask the server
                // first.
                m_curFriendType = FriendType.FriendList;
            }
        }
    }

    private void OnPlayerMateCheckEvent(bool isChecked)
    {
        if (isChecked)
        {
            if (chatUI_PlayerList != null)
            {
                // The tab is set before the request goes out so the reply handler sees it as the
                // active tab.
                m_curFriendType = FriendType.PlayerMate;
                GameMsg_C2S_GetTempListPlayerOnlineInfo packetBuilderInstance = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
                packetBuilderInstance.m_nListType = (byte)FriendTempType.PlayMate;
                NetworkMgr.SendMsg(packetBuilderInstance);
                // Waits for either the success or the failure reply.
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
            }
        }
    }

    private void OnChatMateCheckEvent(bool isChecked)
    {
        if (isChecked)
        {
            if (chatUI_PlayerList != null)
            {
                m_curFriendType = FriendType.ChatFriend;
                GameMsg_C2S_GetTempListPlayerOnlineInfo packetBuilderInstance = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
                packetBuilderInstance.m_nListType = (byte)FriendTempType.ChatMate;
                NetworkMgr.SendMsg(packetBuilderInstance);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
            }
        }
    }

    /// <summary>
    /// Same request as the tab handlers but without a wait indicator, used for background updates
    /// after chats.
    /// </summary>
    private void RequesGetTempPlayers(FriendTempType sType)
    {
        GameMsg_C2S_GetTempListPlayerOnlineInfo packetBuilderInstance = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
        packetBuilderInstance.m_nListType = (byte)sType;
        NetworkMgr.SendMsg(packetBuilderInstance);
    }

    private void SetSendInputState(ChatChannel nChannel)
    {
        // Channels not listed keep the Current label key.
        string value = "Chat_DangQian";
        switch (nChannel)
        {
            case ChatChannel.World:
                {
                    value = "Chat_DaLaba";
                }
                break;
            case ChatChannel.Global:
                {
                    value = "Chat_XiaoLaba";
                }
                break;
            case ChatChannel.Current:
                {
                    value = "Chat_DangQian";
                }
                break;
            case ChatChannel.Private:
                {
                    value = "Chat_SiLiao";
                    // The horn type chooser is hidden for private chat.
                    m_HornTypeCtrl.SetHornChooseUI(false);
                }
                break;
            case ChatChannel.DanceGroup:
                {
                    value = "Chat_Dance";
                }
                break;
        }

        channelLabel.text = SystemTips.GetTipsContent(value);

        m_CurSendChannel = nChannel;

        // 最近聊天列表重置
        m_RecentChatIndex = m_RecentChatList.Count - 1;

        // Called on every channel change so the guide arrow follows the new channel.
        ShowNewGuideArrow();
    }

    private void ChangeSendInput(ChatChannel nChannel, string privateName)
    {
        SwitchToVoiceState(false);

        // 聊天私聊功能
        if (nChannel == ChatChannel.Private)
        {
            {                
                if (!m_PrivateNameLabel.gameObject.activeSelf)
                {
                    m_PrivateNameLabel.gameObject.SetActive(true);
                }

                Transform pPrivateNameLabelTrans = m_PrivateNameLabel.transform;

                Transform pInputLabelTrans = m_TxtInput.label.transform;

                // The prefix is the name followed by a localized colon.
                string privateChat = privateName + SystemTips.GetTipsContent("All_Colon");

                // Printed width in pixels, rounded up after applying the label's x scale.
                int widthX = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(privateChat, false, UIFont.SymbolStyle.None).x * pPrivateNameLabelTrans.localScale.x);
                
                // May shorten the prefix and recompute widthX when it is wider than
                // m_PrivateNameLength.
                ErgodicNameLength(ref widthX, ref privateChat, 8);

                m_PrivateNameLabel.text = privateChat;

                // The input shrinks by the prefix width and its label starts after the prefix:
                // with a 300 wide line and an 80 wide prefix, the line becomes 220 and the label x
                // becomes the saved offset plus 80.
                m_TxtInput.label.lineWidth = m_txtOrgLineWidth - widthX;

                m_TxtInput.ResetLabelPosX(m_TxtOrgPoxX + widthX);

                Vector3 localPos = pInputLabelTrans.localPosition;

                pInputLabelTrans.localPosition = new Vector3(m_TxtOrgPoxX + widthX, localPos.y, localPos.z);
            }
        }
        else
        {
            // Other channels return the input to the width and offset captured in OnAwake and hide
            // the name prefix.
            Transform pInputLabelTrans = m_TxtInput.label.transform;

            Vector3 localPos = pInputLabelTrans.localPosition;

            m_TxtInput.label.lineWidth = m_txtOrgLineWidth;

            m_TxtInput.ResetLabelPosX(m_TxtOrgPoxX);

            pInputLabelTrans.localPosition = new Vector3(m_TxtOrgPoxX, localPos.y, localPos.z);

            if (m_PrivateNameLabel.gameObject.activeSelf)
            {
                m_PrivateNameLabel.gameObject.SetActive(false);
            }
        }


        // 切换语音输入状态
        if (nChannel == ChatChannel.Global || nChannel == ChatChannel.Current)
        {
            if (nChannel == ChatChannel.Current)
            {                
                SencInputState(!m_bCanVoiceInCurChannel);
            }
            else
            {
                SencInputState(true);
            }
        }
        else
        {
            if (nChannel == ChatChannel.World)
            {
                SencInputState(false);
            }
            else
            {
                bool bTextClose = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
                SencInputState(!bTextClose);
            }
        }
    }

    /// <summary>
    /// Maps a screen channel to its tip text; None gives the all-channels tip and unlisted channels
    /// fall back to the Current tip.
    /// </summary>
    private string GetScreenChannelTips(ChatChannel nChannel)
    {
        string value = "Chat_DangQian";
        switch (nChannel)
        {
            case ChatChannel.World:
                {
                    value = "Chat_Laba";
                }
                break;
            case ChatChannel.Current:
                {
                    value = "Chat_DangQian";
                }
                break;
            case ChatChannel.Private:
                {
                    value = "Chat_SiLiao";
                }
                break;
            case ChatChannel.DanceGroup:
                {
                    value = "Chat_Dance";
                }
                break;
            case ChatChannel.None:
                {
                    value = "Chat_Quanbu";
                }
                break;
        }

        return SystemTips.GetTipsContent(value);
    } 
    #endregion 

    #region ====语音聊天互动====
    private void OnVoiceChatButton()
    {
        // 语音录制时不能切换状态
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        SwitchToVoiceState(true);
    }

    private void OnTextChatButton()
    {
        // 语音录制时不能切换回文本状态
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        SwitchToVoiceState(false);
    }

    /// <summary>
    /// Only shows or hides the text input when a voice recorder is assigned; the flag is set either
    /// way.
    /// </summary>
    private void SwitchToVoiceState(bool inVoice)
    {
        m_IsOpenVoice = inVoice;

        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.SetVoiceRecord(inVoice);

            m_TxtInput.gameObject.SetActive(!inVoice);
        }       
    }

    /// <summary>
    /// Handles the captured voice link; the length must already have been stored by OnCaptureSec.
    /// </summary>
    private void OnCaptureUrl(string voice_url)
    {
        ResumeMusic();

        int sec = 0;
        // A length that fails to parse stays 0 and is treated as too short.
        int.TryParse(m_VoiceSec, out sec);

        // 录制时间太短发送提示且过滤消息
        if (sec <= 0)
        {
            string showText = SystemTips.GetTipsContent("Chat_TooShortVoice");
            GlobalFunc.ShowToast(showText);
        }
        else
        {
            // The fixed prefix, link and length are joined, so link u with length 5 gives
            // "@12345@u&voiceSecond=5", sent as a voice message.
            string voiceText = "@12345@" + voice_url + "&voiceSecond=" + m_VoiceSec;
            SendChatMsg(voiceText, true);
        }
    }

    private void OnCaptureSec(string voice_sec)
    {
        m_VoiceSec = voice_sec;
    }

    /// <summary>
    /// Plays or toggles a voice clip on a list item; ignored while recording.
    /// </summary>
    public void PlayVoice(ChatUI_ContentItem item)
    {
        // 录音时不可播放语音
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        // Every item's playing state is stopped first, so at most one item looks active.
        bigWindowRecord.StopAllVoice();

        // GlobalFunc.PlayVoice is called with the item's link on every press, before the start or
        // stop choice below.
        GlobalFunc.PlayVoice(item.VoiceUrl);

        // 如果上一个语音按钮为空
        if (m_CurContentItem == null)
        {
            m_CurContentItem = item;
            item.StartPlayVoice();

            PauseMusic();
        }
        // 如果上一个语音按钮不为空
        else
        {
            // 如果连续按一个按钮2次则关闭语音
            if (m_CurContentItem.VoiceUrl.Equals(item.VoiceUrl))
            {
                m_CurContentItem.StopPlayVoice();
                m_CurContentItem = null;

                ResumeMusic();
            }
            else
            {
                m_CurContentItem = item;
                item.StartPlayVoice();

                PauseMusic();
            }
        }
    }

    public void StopVoice()
    {
        bigWindowRecord.StopAllVoice();

        if (m_CurContentItem != null)
        {
            // GlobalFunc.PlayVoice is called again with the current item's link before the item is
            // cleared.
            GlobalFunc.PlayVoice(m_CurContentItem.VoiceUrl);
        }

        m_CurContentItem = null;
    }
    private void OnPlayVoiceEnd()
    {
        bigWindowRecord.StopAllVoice();

        ResumeMusic();

        // 自动停止就出现弹框提示
        if (m_CurContentItem != null && m_CurContentItem.AutoStop)
        {
            string showText = SystemTips.GetTipsContent("Chat_PlayVoiceEnd");
            GlobalFunc.ShowToast(showText);
        }

        m_CurContentItem = null;
    }

    private void OnDisconnect(GameMsgBase msg)
    {
        // A disconnect stops any voice and restores scene audio.
        ResetVoice();
    }

    /// <summary>
    /// Passes the recorder's time-limit end on to the recorder control with the time string it was
    /// given.
    /// </summary>
    private void OnRecordEnd(string maxRecordTime)
    {
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.OnRecordAutoEnd(maxRecordTime);
        }
    }

    /// <summary>
    /// Pauses the media player and mutes every SceneEventItem audio source that has a clip; the
    /// scene is searched on each call.
    /// </summary>
    public void PauseMusic()
    {
        MediaPlayerControl.Pause();
        SceneEventItem[] items = FindObjectsOfType(typeof(SceneEventItem)) as SceneEventItem[];
        for (int i = 0; i < items.Length; i++)
        {
            AudioSource source = items[i].audio;
            if (source != null && source.clip != null)
            {
                source.volume = 0;
            }
        }
    }

    /// <summary>
    /// Resumes the media player and sets every such source to full volume, whatever its volume was
    /// before the pause.
    /// </summary>
    public void ResumeMusic()
    {
        MediaPlayerControl.Resume();
        SceneEventItem[] items = FindObjectsOfType(typeof(SceneEventItem)) as SceneEventItem[];
        for (int i = 0; i < items.Length; i++)
        {
            AudioSource source = items[i].audio;
            if (source != null && source.clip != null)
            {
                source.volume = 1;
            }
        }
    } 

    /// <summary>
    /// Resizes the input for the chosen mode and subtracts the name prefix width when the prefix
    /// label is active, so text never runs under the name.
    /// </summary>
    private void SencInputState(bool otherActive)
    {
        int widthX = 0;
        if (m_PrivateNameLabel.gameObject.activeSelf)
        {
            widthX = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_PrivateNameLabel.text, false, UIFont.SymbolStyle.None).x * m_PrivateNameLabel.transform.localScale.x);
        }

        if (otherActive)
        {
            Vector3 scale = m_InputBackground.transform.localScale;
            scale.x = m_OrgBackLength;
            m_InputBackground.transform.localScale = scale;
            m_InputLabel.lineWidth = m_OrgLabelLength - widthX;
        }
        else
        {
            Vector3 scale = m_InputBackground.transform.localScale;
            scale.x = m_HornBackLength;
            m_InputBackground.transform.localScale = scale;
            m_InputLabel.lineWidth = m_HornLabelLength - widthX;
        }
    }

    private void ResetVoice()
    {
        StopVoice();
        ResumeMusic();
    }

    #endregion

    #region ====新手引导====
    /// <summary>
    /// Shows the close arrow only at guide state 4 during the horn step; this is the handler for
    /// the message subscribed in OnShowWnd.
    /// </summary>
    void ShowNewGuideArrow_Close()
    {
        if (NewGuideData.m_GuideQuestState == 4 && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
        {
            m_ShowSendGuideArrow = false;
            m_ShowInputGuideArrow = false;
            // This flag lets HideNewGuideArrow clear the arrow even though the state is no longer
            // below 4.
            m_ShowCloseGuideArrow = true;

            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.L2R);
        }
    }

    /// <summary>
    /// Points the arrow at the horn type control while the horn guide step runs.
    /// </summary>
    void ShowNewGuideArrow_Horn()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
        {
            m_ShowSendGuideArrow = false;
            m_ShowInputGuideArrow = false;

            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideHornDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.R2L);
        }
    }

    void ShowNewGuideArrow()
    {        
        if (NewGuideData.m_GuideQuestState < 4 && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
        {
            // Outside World the arrow points at the channel type control; in World the input is
            // filled with the guide text and the arrow points at the input.
            if (m_CurSendChannel != ChatChannel.World)
            {
                m_ShowSendGuideArrow = false;
                m_ShowInputGuideArrow = false;

                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideTypeDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.R2L);
            }
            else
            {
                m_ShowSendGuideArrow = false;
                m_ShowInputGuideArrow = true;

                m_TxtInput.text = SystemTips.GetTipsContent("Chat_GuideAddFriend");

                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideInputDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.R2L);                
            }
        }
    }

    void HideNewGuideArrow()
    {
        // Clears the arrow during the horn step when the guide is before state 4 or the close
        // arrow was shown, and broadcasts the general guide arrow event.
        if (NewGuideData.m_GuideQuestState < 4 || m_ShowCloseGuideArrow)
        {
            if(NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                Messenger.Broadcast("NewGuide_ShowGuideArrow");
            }
        }
    }
    #endregion

    /// <summary>
    /// One entry for last-chat recall: the text sent and the recipient name.
    /// </summary>
    private struct RecentChatInfo
    {
        public string m_Text;

        public string m_PrivateName;
    }

    /// <summary>
    /// Shortens the name prefix only when widthX is over m_PrivateNameLength; the kept bytes come
    /// from ErgodicName, then "..." and the colon are added and the width is measured again.
    /// </summary>
    private void ErgodicNameLength(ref int widthX, ref string showNameTxt, int length)
    {
        length = ErgodicName(showNameTxt, length);

        Transform privateNameTrans = m_PrivateNameLabel.transform;

        if (widthX > m_PrivateNameLength )
        {
            // The cut is made on the encoded bytes with the length ErgodicName returns, which
            // always ends on a whole character.
            byte[] bytes = CommonFunc.GetCharsetEncoding().GetBytes(showNameTxt);
            showNameTxt = CommonFunc.GetCharsetEncoding().GetString(bytes, 0, length);
            showNameTxt = showNameTxt + "..." + SystemTips.GetTipsContent("All_Colon");

            widthX = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(showNameTxt, false, UIFont.SymbolStyle.None).x * privateNameTrans.localScale.x);
        }
    }

    /// <summary>
    /// Returns how many encoded bytes of whole characters fit within limitedLength display units,
    /// where a character longer than two bytes counts as 2 and others count as their byte length.
    /// </summary>
    private int ErgodicName(string txt, int limitedLength)
    {
        int indexLength = 0;
        int calLength = 0;

        List<byte[]> nameBytesArray = CommonFunc.GetString2Bytes(txt, CommonFunc.GetCharsetEncoding());
        int arrayCount = nameBytesArray.Count;

        for (int i = 0; i < arrayCount; i++)
        {
            byte[] charBytes = nameBytesArray[i];

            if (charBytes.Length > 2)
            {
                calLength += 2;
            }
            else
            {
                calLength += charBytes.Length;
            }

            // With limit 8 and one-byte characters the ninth character makes the count 9 and stops
            // the loop, giving 8 bytes; with characters of three bytes each, four fit (count 8)
            // and the result is 12 bytes.
            if (calLength > limitedLength)
            {
                break;
            }

            indexLength += charBytes.Length;
        }

        return indexLength;
    }

    // 自动应答
    private void OnClickAutoBtn()
    {
        // The state machine must report "out" true and "newbtn" 1 before anything happens.
        FsmBool boolOut = m_SelectFsm.FsmVariables.GetFsmBool("out");
        FsmInt new_Btn = m_SelectFsm.FsmVariables.GetFsmInt("newbtn");

        if (boolOut.Value && new_Btn.Value == 1)
        {
            // From the idle state the autospeech data is read for the main role, and paused if it
            // turns out to be available.
            if (ChatData.CurrentState == AutoSpeechState.Idle)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null && player.RoleAttr != null)
                {
                    ChatData.ReadAutoSpeechFromFlie(player.RoleAttr.RoleID);
                }

                if (ChatData.AutoSpeechAvailable)
                {
                    ChatData.PauseAutoSpeech();
                }
            }

            // The autospeech button UI is updated whenever the state machine values pass, idle or
            // not.
            m_BrushCtrl.SetAutoUIState();
        }
    }

    void ResetBigWindowPanel()
    {
        if (m_bigWindowPanel != null)
        {
            // Puts the scroll view back to the clip range and position saved in OnAwake.
            m_bigWindowPanel.clipRange = m_Range;
            m_bigWindowPanel.transform.localPosition = m_Pos;
        }
    }

    //点击红包按钮
    void OnClickRedEnvelope()
    {
        UIMgr.ShowUISync(UIFlag.UI_RedEnvelope, null);             //显示出红包界面
    }

    void OnUpdateRedEnvelopeNum(GameMsgBase msg)
    {
        UpdateRedEnvelopeState();
    }

    void UpdateRedEnvelopeState()
    {
        // A positive count shows the number on the button and swings it; zero or less hides the
        // number and stops the swing.
        if(RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum > 0)   //服务器返回的值，当前角色还能打开红包的数量,
        {
            m_SwingAniRedEnvelope.ShowTipLabel(RedEnvelopeData.RedEnvelopeDataInstance.CanOpenNum.ToString());    //红包按钮上面显示数字，为当前角色还能打开的红包数量
            m_SwingAniRedEnvelope.PlaySwingAni();         //摆动一下按钮
        }
        else
        {
            m_SwingAniRedEnvelope.HideTipLabel();         //隐藏掉当前数量显示的Label，到0了就不显示了
            m_SwingAniRedEnvelope.StopSwingAni();         //摆动按钮动画也停止

        }

    }
}
