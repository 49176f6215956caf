/*
 * Drives the small personal panel (name, level, experience bar, buff icon and red-dot tips) and
 * the expanded personal board, and keeps both in step with server messages and Messenger events.
 * OnEnableEx subscribes to the Messenger events and fills the panel from
 * CommonLogicData.MainPlayer, and OnDisableEx tears down the board, face camera, guide arrow and
 * those subscriptions. Start registers the network handlers once. The m_bAlreadyShowInfo flag is
 * set by ShowBigBoard and cleared by HideBigBoard, and it decides whether those handlers forward
 * refreshes to m_BoardControl. ShowNewGuideArrow decides between showing a new-guide dialog and
 * attaching a guide arrow, docked to the board button or to the quest or bag entry depending on
 * that same flag.
 */
using System;
using UnityEngine;

using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.Medal;

/// <summary>
/// m_Player is taken from the main player on enable and is not cleared on disable, so Update and
/// HideFace keep using the last captured player.
/// </summary>
public class PersonalBoard_MainControl : NetMonoBehaviour {
    [SerializeField]
    private PersonalBoard_BoardControl m_BoardControl = null;
    [SerializeField]
    private PersonalBoard_ShowControl m_ShowControl = null;
    [SerializeField]
    private PersonalBoard_ChangeName m_ChangeName = null;
    [SerializeField]
    private UIWnd m_UiBelongTo = null;
    [SerializeField]
    private GameObject m_GoSmallBoard = null;
    [SerializeField]
    private UILabel m_LabelName = null;
    [SerializeField]
    private UILabel m_LabelLevel = null;
    [SerializeField]
    private UISprite m_SpriteExpBar = null;
    /// <summary>
    /// Full width of the experience bar in local-scale units. SetExpBar scales the sprite's x to
    /// the filled fraction of this value.
    /// </summary>
    [SerializeField]
    private float m_nMaxExpBarLength = 90.0f;
    [SerializeField]
    private UISprite m_SpriteBuffIcon = null;
    /// <summary>
    /// Together with m_TransShowRectBR, marks the corners of the area where the player's face is
    /// rendered. Their world positions are passed to the face camera on creation and again every
    /// frame.
    /// </summary>
    [SerializeField]
    private Transform m_TransShowRectTL = null;
    [SerializeField]
    private Transform m_TransShowRectBR = null;
    [SerializeField]
    private Camera m_CameraShow = null;
    [SerializeField]
    private GameObject m_GoMsgTips = null;
    [SerializeField]
    private GameObject m_GoMailTips = null;
    [SerializeField]
    private GameObject m_GoQuestTips = null;
    [SerializeField]
    private GameObject m_MedalTips = null;
    //顶点等新手引导需要的坐标点
    [SerializeField]
    private Transform m_TransGuideBoardDock = null;
    /// <summary>
    /// Arrow dock used once the guide quest is finished and the big board is open, so the arrow
    /// points at the quest entry instead of the board button.
    /// </summary>
    [SerializeField]
    private Transform m_TransGuideQuestDock = null;
    /// <summary>
    /// Arrow dock used for the GuideDress step while the big board is open.
    /// </summary>
    [SerializeField]
    private Transform m_TransGuideBagDock = null;

    /// <summary>
    /// Corner pairs such as this one are converted to screen points through m_CameraShow only when
    /// NewGuideData.m_GuideBlocking is set, giving the rectangle the blocking arrow highlights.
    /// </summary>
    [SerializeField]
    private Transform m_TransGuideBoardTL = null;
    [SerializeField]
    private Transform m_TransGuideBoardBR = null;

    [SerializeField]
    private Transform m_TransGuideQuestTL = null;
    [SerializeField]
    private Transform m_TransGuideQuestBR = null;

    [SerializeField]
    private Transform m_TransGuideBagTL = null;
    [SerializeField]
    private Transform m_TransGuideBagBR = null;
    [SerializeField]
    private UIImageButton m_BtnShowBoard = null;
    [SerializeField]
    private UIImageButton m_BtnHideBoard = null;
    private PlayerBase m_Player = null;
    /// <summary>
    /// True only when the owning window is UI_World. ShowFace checks it, so the face camera is
    /// created only in the world screen.
    /// </summary>
    private bool m_bNeedShowFace = false;
    /// <summary>
    /// True while the big board is open. Network handlers use it to decide whether to refresh
    /// m_BoardControl, and guide code uses it to pick docks and arrow direction.
    /// </summary>
    private bool m_bAlreadyShowInfo = false;

    public override void OnEnableEx()
    {
        // Both new-guide events route to ShowNewGuideArrow, which re-evaluates the guide state
        // from scratch each time.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
        Messenger.AddListener("QuestUpdateTips", SetQuestTips);
        Messenger.AddListener("UpdateNewMailCount", SetMailTips);
		Messenger.AddListener("Medal_UpdateMedalTips", SetMedalTips);
        // The uint argument is a role ID. RefreshPlayerPhoto ignores IDs other than the main
        // player's.
        Messenger<uint>.AddListener("PHOTOIPLOAD_SHOW_PHOTO", RefreshPlayerPhoto);
        // Runs before the panel is filled, so the guide arrow or dialog matches the current guide
        // step even if the player data below is missing.
        ShowNewGuideArrow();

        // The rename panel starts hidden on each enable, and a successful rename in OnChangeName
        // hides it again.
        m_ChangeName.gameObject.SetActive(false);
        m_BtnHideBoard.isEnabled = true;
        m_BtnShowBoard.isEnabled = true;
        // If the main player or its RoleAttr is null, the labels keep whatever they last showed
        // and none of the tip dots are refreshed.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null) {
            m_Player = mainPlayer;
            if (m_Player.RoleAttr != null) {
                m_LabelName.text = m_Player.RoleAttr.RoleName;
				UpdateVipNameColor();
                m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();
                // Needs the experience total for the current level. For example, Exp 30 against a
                // level total of 120 fills a quarter of the bar.
                float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
                SetExpBar((float)m_Player.RoleAttr.Exp, totalExp);
                SetBuffIcon();
                // The small board is placed further right in the world screen, which is also the
                // only place the face is shown.
                if (m_UiBelongTo.UIID == UIFlag.UI_World) {
                    m_GoSmallBoard.transform.localPosition = new Vector3(92f, -50f, 0f);
                    m_bNeedShowFace = true;
                    ShowFace();
                }
                else {
                    m_GoSmallBoard.transform.localPosition = new Vector3(12f, -50f, 0f);
                    m_bNeedShowFace = false;
                }
                // Tips are computed last. Each call also recomputes the combined message dot, so
                // after the third call it reflects mail, quest and medal together.
                SetQuestTips();
                SetMailTips();
                SetMedalTips();
            }
        }
    }

    public override void OnDisableEx()
    {
        // Clears the board contents and its texture even if it was never opened, so the next
        // ShowBigBoard starts from InitBoard.
        m_BoardControl.ClearBoard();
        m_BoardControl.ClearTexture();

        if (m_Player != null)
        {
            m_Player.DestroyUIFaceCamera();
        }
        // The arrow is detached before the listeners go away, so a disabled panel leaves no arrow
        // docked to its transforms.
        HideNewGuideArrow();
        // Each removal mirrors a subscription in OnEnableEx with the same event name and handler.
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
        Messenger.RemoveListener("QuestUpdateTips", SetQuestTips);
        Messenger.RemoveListener("UpdateNewMailCount", SetMailTips);
		Messenger.RemoveListener("Medal_UpdateMedalTips", SetMedalTips);
        Messenger<uint>.RemoveListener("PHOTOIPLOAD_SHOW_PHOTO", RefreshPlayerPhoto);
    }

    // just for personal board on right, bottom
    public void ShowBigBoard()
    {       
        // InitBoard and the owner notification run only on the first call since the last hide.
        // Repeated calls only hide the face and arrow. RequireReceiver makes Unity log an error if
        // the owner has no OnBoardToShow method.
        if (!m_bAlreadyShowInfo)
        {
            m_BoardControl.InitBoard();
            m_UiBelongTo.SendMessage("OnBoardToShow", null, SendMessageOptions.RequireReceiver);
        }
        m_bAlreadyShowInfo = true;
        // The face camera is destroyed whether or not this is the world screen. Showing the full
        // body happens later, in FinishShowBoard.
        HideFace();
        HideNewGuideArrow();
    }
    // just for personal board on right, bottom
    public void HideBigBoard()
    {
        // Clearing the flag means the next ShowBigBoard runs InitBoard again, and network handlers
        // stop pushing refreshes to the board.
        m_bAlreadyShowInfo = false;
        ShowBody(false);
        HideNewGuideArrow();
    }
    // just for personal board on dance, general board
    public void HideBigBoard(UIFlag toShow)
    {
        m_bAlreadyShowInfo = false;
        ShowBody(false);
        // Unlike the other overload, this does not touch the guide arrow. It opens the requested
        // UI synchronously, passing the owner's UIID for both remaining arguments.
        UIMgr.ShowUISync(toShow, m_UiBelongTo.UIID, m_UiBelongTo.UIID);
    }
    public void HideMailTips()
    {
        // Resets the stored new-mail count, then recomputes the mail dot and the combined dot from
        // MailData.
        MailData.UpdateNewMailCount(0);
        SetMailTips();
    }
    public void HideQuestTips()
    {
        // Resets the new-quest count, then recomputes the quest dot and the combined dot.
        QuestData.UpdateNewQuestCount(0);
        SetQuestTips();
    }
	public void HideMedalTips()
    {
        // Clearing the flag turns off the medal dot, and also the combined dot when no mail or
        // quest tips remain.
        MedalData.IsShowTips = false;
		SetMedalTips();
    }
    private void Start()
    {
        // Registered once per component in Start, unlike the Messenger listeners, which follow
        // enable and disable. Several message types share handlers: three dance-group removals go
        // to OnRemoveDanceGroup, and two couple notifications go to NotifyBeSeparated.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangePlayerNameResult, OnChangeName);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeSignature, OnChangeSignature);
		NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshLevel, OnRefreshLevel);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshExp, OnRefreshExp);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_AddGene, OnAddGene);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_DelGene, OnDelGene); 
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_DanceGroupInfo, ShowDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateMyDanceGroupInfo, UpdateDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_Chairman_RefreshDanceGroupInfo, UpdateDanceGroupInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateDanceGroupProfileSuccess, UpdateDanceGroupProfile); 
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ExitDanceGroupResult, OnRemoveDanceGroup);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_DanceGroupClosedNotify, OnRemoveDanceGroup);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_KickOutOfDanceGroupNotify, OnRemoveDanceGroup);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetCoupleReply, OnGetCoupleReply);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_NotifyBeDeleted, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UnReadMail, OnUpdateMailCount);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SendExtraExpInfo, OnUpdateExtraExpInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeConstellationRes, OnChangeConstellation);

        // When the owning window hides, the full-body model is hidden through OnHideUI.
        m_UiBelongTo.AddHideWndHanlder(OnHideUI);
    }

    private void Update()
    {
        // Passes the face rectangle every frame while a player is known, whether the big board is
        // open or not, so the render area follows any movement of the UI.
        if (m_Player != null)
        {
            m_Player.UpdateUIFaceCamera(
                m_TransShowRectTL.position, m_TransShowRectBR.position, m_CameraShow);
        }
    }

    private void OnHideUI()
    {
        ShowBody(false);
    }

/// <summary>
/// Show Body without board. Action: in shotcut, change personal info
/// </summary>
    private void ShowFace()
    {
        // Needs both a player and the world-screen flag, so FinishHideBoard recreates the face
        // only in the world screen.
        if (m_Player != null && m_bNeedShowFace)
        {
            m_Player.CreateUIFaceCamera(
                m_TransShowRectTL.position, m_TransShowRectBR.position, m_CameraShow);
        }
    }

    // hide face will destory camera and all other things under the camera
    private void HideFace()
    {
        // Unlike ShowFace, this ignores m_bNeedShowFace and always destroys the camera when a
        // player exists.
        if (m_Player != null)
        {
            m_Player.DestroyUIFaceCamera();
        }
    }

    private void ShowBody(bool show)
    {
        // The show control is optional. Without it, body show and hide requests do nothing.
        if (m_ShowControl != null)
        {
            m_ShowControl.ShowPlayer(show);
        }
    }

    private void FinishShowBoard()
    {
        // Runs after the board has opened: it shows the body, re-docks the guide arrow to the
        // open-board position, refreshes board data and re-enables both toggle buttons.
        ShowBody(true);
        ShowNewGuideArrow();
        m_BoardControl.RefreshBoard();
        m_BtnHideBoard.isEnabled = true;
        m_BtnShowBoard.isEnabled = true;

    }

    private void FinishHideBoard()
    {
        // Runs after the board has closed: it brings the face back if allowed, hides the body, and
        // may re-attach the arrow to the closed-board position.
        ShowFace();
        ShowBody(false);

        bool shouldShowNewGuideArrow = true;
        // The arrow is suppressed only when the quest window is open and the guide quest is
        // already finished or rewarded. An unknown quest ID or any other state leaves the arrow
        // on.
        if (NewGuideData.m_GuideQuestID != 0 && UIMgr.IsUIShowing(UIFlag.UI_Quest))
        {
            QuestItem item = QuestData.GetQuestByID(NewGuideData.m_GuideQuestID);
            if (item != null)
            {
                if (item.m_nState == (int)QuestState.QS_FINISH || item.m_nState == (int)QuestState.QS_REWARD)
                {
                    shouldShowNewGuideArrow = false;
                }
            }
        }

        if (shouldShowNewGuideArrow)
        {
            ShowNewGuideArrow();
        }
        m_BtnHideBoard.isEnabled = true;
        m_BtnShowBoard.isEnabled = true;
    }

	private void UpdateVipNameColor()
	{
		ushort vipLevel = 0;
		// An invalid VIP record is treated as level 0, and Color.white is passed as the fallback
		// colour.
		if(true == VIPData.Instance.VIPInfo.m_bValid)
		{
			vipLevel = VIPData.Instance.VIPInfo.m_nLevel;
		}
		m_LabelName.color = VIPData.GetVIPNameColor(vipLevel, Color.white);
	}
	
    private void SetExpBar(float exp, float totalExp)
    {
        float width = 0f;
        // Zero experience hides the bar and leaves its scale untouched.
        if (exp == 0f)
        {
            m_SpriteExpBar.gameObject.SetActive(false);
        }
        else
        {
            if (totalExp > 0)
            {
                m_SpriteExpBar.gameObject.SetActive(true);
                // Experience above the level total is clamped. For example, 150 of 120 gives a
                // full 90-wide bar, while 30 of 120 gives 0.25 × 90 = 22.5.
                if (exp > totalExp)
                {
                    exp = totalExp;
                }
                width = (exp / totalExp) * m_nMaxExpBarLength;
            }
            else
            {
                // A non-positive total hides the bar and logs an error. The scale below is still
                // written with width 0.
                m_SpriteExpBar.gameObject.SetActive(false);
                Debug.LogError("PersonalBoard set ExpBarLength error, totalExp = " + totalExp);
            }
            m_SpriteExpBar.transform.localScale = new Vector3(width, 7f, 1f);
        }
    }

    private void SetBuffIcon()
    {
        bool buff = false;
        if (m_Player != null && m_Player.RoleGene != null) {
            // The icon shows if at least one gene passes IsExpGene. The loop stops at the first
            // match.
            foreach (ushort gene in m_Player.RoleGene.AllGene.Keys) {
                if (CommonFunc.IsExpGene(gene)) {
                    buff = true;
                    break;
                }
            }
        }
        m_SpriteBuffIcon.gameObject.SetActive(buff);
    }

    private void SetMedalTips()
    {
        // Each tip setter updates its own dot and then recomputes the combined dot, so calling any
        // single setter keeps the combined dot correct.
        m_MedalTips.SetActive(MedalData.IsShowTips);
        SetNewMsgTips();
    }
    private void SetQuestTips()
    {
        m_GoQuestTips.SetActive(QuestData.HasUnQuestReward());
        SetNewMsgTips();
    }

    private void SetMailTips()
    {
        m_GoMailTips.SetActive(MailData.HasUnReadMail());
        SetNewMsgTips();
    }
    private void SetNewMsgTips()
    {
        // The combined dot is on when any of the three sources has something pending.
        m_GoMsgTips.SetActive(MailData.HasUnReadMail() || QuestData.HasUnQuestReward() || MedalData.IsShowTips);
    }
    private void ShowNewGuideArrow()
    {
        // Two regimes: once the guide quest state reaches QS_FINISH, any non-None step may get an
        // arrow. Before that, only GuideDress gets an arrow, after a possible start dialog.
        if (NewGuideData.m_GuideQuestState >= (int)QuestState.QS_FINISH)
        {
            if (NewGuideData.m_CurrentGuideStep != NewGuideStep.None)
            {
                PlayerBase newPlayer = CommonLogicData.MainPlayer;

                if (newPlayer != null)
                {
                    // On dialog steps, if the dialog has not been shown yet, the method returns
                    // here whether or not the dialog opens. The dialog needs level 14 or lower and
                    // must not be the first world entry. Only after the dialog has been shown does
                    // the code fall through to attach the arrow.
                    if(NeedShowDialog() && !UIMgr.IsUIShowing(UIFlag.UI_Quest))
                    {
                        if (!NewGuideData.m_HasShowDialog)
                        {
                            bool showDialog = (newPlayer.RoleAttr.Level <= 14) && !MainLogic.FirstEnterWorld;
                            if (showDialog)
                            {
                                NewGuideData.ShowQuestStartDialog();
                            }
                            return;
                        }
                    }
                    else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare)
                    {
                        // During GuideGetWelfare, an unclaimed fresher reward for the current day
                        // suppresses the arrow entirely.
                        if(HasUnReceivedFresherReward())
                        {
                            return;
                        }
                        if (!NewGuideData.m_HasShowDialog && NewGuideData.m_NeedShowEndDialog)
                        {
                            // The end-dialog flag is cleared before the level check, so the end
                            // dialog gets at most one chance even if the level or first-entry
                            // condition then skips it.
                            NewGuideData.m_NeedShowEndDialog = false;
                            if (newPlayer.RoleAttr.Level <= 14 && !MainLogic.FirstEnterWorld)
                            {
                                NewGuideData.ShowQuestEndDialog();
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // A missing main player is logged, but execution continues and the arrow is
                    // still attached.
                    Debug.LogError("PersonalBoard_Control ShowNewGuideArrow, NewPlayer can not be null.");
                }

                // With the board open the arrow points bottom-to-top at the quest entry. With it
                // closed it points top-to-bottom at the board button.
                Transform dock = (m_bAlreadyShowInfo) ? m_TransGuideQuestDock : m_TransGuideBoardDock;
                GuideArrowDir dir = (m_bAlreadyShowInfo) ? GuideArrowDir.B2T : GuideArrowDir.T2B;
                // Blocking mode also passes a screen-space rectangle, made from the matching TL
                // and BR transforms, to the guide arrow.
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = Vector3.zero;
                    Vector3 br = Vector3.zero;
                    if (m_bAlreadyShowInfo)
                    {
                        tl = m_CameraShow.WorldToScreenPoint(m_TransGuideQuestTL.position);
                        br = m_CameraShow.WorldToScreenPoint(m_TransGuideQuestBR.position);
                    }
                    else
                    {
                        tl = m_CameraShow.WorldToScreenPoint(m_TransGuideBoardTL.position);
                        br = m_CameraShow.WorldToScreenPoint(m_TransGuideBoardBR.position);
                    }
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, dir, tl, br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, dir);
                }
            }
        }
        else
        {            
            // Before the guide quest finishes, an unshown dialog on a dialog step takes priority
            // and ends the method without attaching any arrow.
            if(NeedShowDialog() && !UIMgr.IsUIShowing(UIFlag.UI_Quest) && !NewGuideData.m_HasShowDialog)
            {
                PlayerBase newPlayer = CommonLogicData.MainPlayer;
                if (newPlayer != null)
                {
                    bool showDialog = (newPlayer.RoleAttr.Level <= 14) && !MainLogic.FirstEnterWorld;
                    if (showDialog)
                    {
                        NewGuideData.ShowQuestStartDialog();
                    }
                }
                else
                {
                    Debug.LogError("PersonalBoard_Control ShowNewGuideArrow, NewPlayer can not be null.");
                }                
                return;
            }

            // GuideDress uses the bag entry as its open-board dock, and the same direction rule as
            // above.
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                Transform dock = (m_bAlreadyShowInfo) ? m_TransGuideBagDock : m_TransGuideBoardDock;
                GuideArrowDir dir = (m_bAlreadyShowInfo) ? GuideArrowDir.B2T : GuideArrowDir.T2B;
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = Vector3.zero;
                    Vector3 br = Vector3.zero;
                    if (m_bAlreadyShowInfo)
                    {
                        tl = m_CameraShow.WorldToScreenPoint(m_TransGuideBagTL.position);
                        br = m_CameraShow.WorldToScreenPoint(m_TransGuideBagBR.position);
                    }
                    else
                    {
                        tl = m_CameraShow.WorldToScreenPoint(m_TransGuideBoardTL.position);
                        br = m_CameraShow.WorldToScreenPoint(m_TransGuideBoardBR.position);
                    }
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, dir, tl, br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, dir);
                }
            }
        }        
    }

    bool HasUnReceivedFresherReward()
    {
        bool hasUnReceivedReward = false;
        // Only the reward for the current day counts. Earlier days with an unclaimed state do not
        // block the arrow.
        FresherRewardState dayState = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
        if (dayState == FresherRewardState.UnReceived)
        {
            hasUnReceivedReward = true;
        }
        return hasUnReceivedReward;
    }

    private void HideNewGuideArrow()
    {
        // Mirrors the outer conditions of ShowNewGuideArrow, so the arrow is detached only in
        // states where that method could have attached it.
        if (NewGuideData.m_GuideQuestState >= (int)QuestState.QS_FINISH)
        {
            if (NewGuideData.m_CurrentGuideStep != NewGuideStep.None)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
        else
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    // 检查是否能够显示对话
    private bool NeedShowDialog()
    {
        // These three steps are the ones on which ShowNewGuideArrow may open a start dialog
        // instead of an arrow.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideWelcome ||
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress ||
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGoodBye)
        {
            return true;
        }
        return false;
    }

    private void RefreshPlayerPhoto(uint roleID)
    {
        // Reacts only to the main player's own role ID, and only while the big board is open to
        // show the photo.
        if (m_Player != null && m_Player.RoleAttr != null && m_Player.RoleAttr.RoleID == roleID)
        {
            if (m_bAlreadyShowInfo)
            {
                m_BoardControl.RefreshPhoto();
            }
        }
    }

    #region Net process
    // change name
    void OnChangeName(GameMsgBase msg)
    {
        // Result messages for other roles are ignored. A result code not listed below leaves
        // toShow empty, so no tip box appears.
        GameMsg_S2C_ChangeRoleName nMsg = (GameMsg_S2C_ChangeRoleName)msg;
        if (CommonLogicData.IsMainPlayer(nMsg.m_nRoleId))
        {
            string toShow = string.Empty;
            if (nMsg.m_nRes == (int)ChangeRoleNameRes.CHANGEROLENAME_SUCESS)
            {
                m_ChangeName.gameObject.SetActive(false);
                // The small panel takes the new name straight from the message, then reapplies the
                // VIP colour because the label text changed.
                m_LabelName.text = nMsg.m_str;
				UpdateVipNameColor();
                if (m_bAlreadyShowInfo)
                {
                    m_BoardControl.RefreshName();
                }
                toShow = SystemTips.GetTipsContent("World_ChangeNameSuc");
            }
            else if (nMsg.m_nRes == (int)ChangeRoleNameRes.CHANGEROLENAME_NOTENOUGH_RMB)
            {
                toShow = SystemTips.GetTipsContent("World_ChangeNameError_1");
            }
            else if (nMsg.m_nRes == (int)ChangeRoleNameRes.CHANGEROLENAME_NAMEERROR)
            {
                toShow = SystemTips.GetTipsContent("World_ChangeNameError_2");
            }
            else if (nMsg.m_nRes == (int)ChangeRoleNameRes.CHANGEROLENAME_REPEATEDROLENAME)
            {
                toShow = SystemTips.GetTipsContent("World_ChangeNameError_3");
            }
            if (!string.IsNullOrEmpty(toShow))
            {
                TipsBoxMgr.ShowOKTipsBox(toShow, null);
            }
        }
    }

    // change sgnature
    void OnChangeSignature(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeSignature nMsg = (GameMsg_S2C_ChangeSignature)msg;
        string toShow = string.Empty;
        // Result 0 means success. The board signature is refreshed in both branches, so the open
        // board reflects whatever signature is current after the attempt.
        if (nMsg.m_nRes == 0)
        {
            if (m_bAlreadyShowInfo)
            {
                m_BoardControl.RefreshSignature();
            }
            toShow = SystemTips.GetTipsContent("World_ChangeSignatureSuc");
        }
        else
        {
            if (m_bAlreadyShowInfo)
            {
                m_BoardControl.RefreshSignature();
            }
            toShow = SystemTips.GetTipsContent("World_ChangeSignatureError");
        }

        if (!string.IsNullOrEmpty(toShow))
        {
            TipsBoxMgr.ShowOKTipsBox(toShow, null);
        }
    }

	void OnUpdateVIPInfo(GameMsgBase msg)
	{
		// The small label is recoloured even while the board is closed. The board's name is
		// refreshed only when it is open.
		UpdateVipNameColor();
		if(m_bAlreadyShowInfo)
		{
			m_BoardControl.RefreshName();
		}
	}

    // level process
    void OnRefreshLevel(GameMsgBase msg)
    {
        // The level label and experience bar are rebuilt together, because a new level changes the
        // total the bar is measured against.
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            m_LabelLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();
            float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            SetExpBar((float)m_Player.RoleAttr.Exp, totalExp);
        }
        // The board refresh runs whenever the board is open, even if the player data above was
        // unavailable.
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshLevel();
        }
    }

    void OnRefreshExp(GameMsgBase msg)
    {
        if (m_Player != null && m_Player.RoleAttr != null)
        {
            // Only the bar changes here. The level label stays as is, since this message updates
            // experience rather than level.
            float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            SetExpBar((float)m_Player.RoleAttr.Exp, totalExp);
        }
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshLevel();
        }
    }

    // gene process
    void OnAddGene(GameMsgBase msg)
    {
        GameMsg_S2C_AddGene nMsg = (GameMsg_S2C_AddGene)msg;
        if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleGene != null)
        {
            // Writing through the indexer inserts a new gene or replaces an existing one with the
            // same ID.
            CommonLogicData.MainPlayer.RoleGene.AllGene[nMsg.m_Gene.nGeneID] = nMsg.m_Gene;
        }
        // The buff icon is recomputed even when no player gene data was updated.
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }

    void OnDelGene(GameMsgBase msg)
    {
        GameMsg_S2C_DelGene nMsg = (GameMsg_S2C_DelGene)msg;
        if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleGene != null)
        {
            CommonLogicData.MainPlayer.RoleGene.AllGene.Remove(nMsg.m_nGeneID);
        }
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }

    // dance group process
    void ShowDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo nMsg = (GameMsg_S2C_DanceGroupInfo)msg;
        // The board reacts only to requests made from the board (click place 1). If the group data
        // has not finished loading, a tip is shown instead.
        if (m_bAlreadyShowInfo && nMsg.m_ClickPlace == 1)
        {
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                m_BoardControl.ShowDanceGroupInfo();
            }
            else
            {
                string toShow = SystemTips.GetTipsContent("MyDanceGroupInFo_UnFinished");
                TipsBoxMgr.ShowOKTipsBox(toShow, null);
            }
        }
    }

    void UpdateDanceGroupInfo(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            // Both the member and chairman refresh messages land here and only matter while the
            // board is open.
            m_BoardControl.RefreshDanceGroupInfo();
        }
    }

    void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshDanceGroupProfile();
        }
    }

    void OnQuitDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult nMsg = (GameMsg_S2C_ExitDanceGroupResult)msg;
        if (m_bAlreadyShowInfo && nMsg.m_nResult == 0)
        {
            m_BoardControl.HideDanceGroupInfo();
        }
    }

    void OnRemoveDanceGroup(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            // Shared by exit, close and kick notifications. The board's group section is hidden
            // without checking a result code.
            m_BoardControl.HideDanceGroupInfo();
        }
    }

    // wedding process
    void OnGetCoupleReply(GameMsgBase msg)
    {
        // Shows the body when the board is open and hides it otherwise, before the wedding section
        // is shown on an open board.
        ShowBody(m_bAlreadyShowInfo);
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.ShowWeddingInfo();
        }
    }

    // divocre process
    void NotifyBeSeparated(GameMsgBase msg)
    {
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.HideWeddingInfo();
        }
    }
    
    // mail process
    void OnUpdateMailCount(GameMsgBase msg)
    {
        // Recomputes the mail dot and the combined dot from MailData's unread state. The message
        // contents are not read.
        SetMailTips();
    }
    // Effect_process
    void OnUpdateExtraExpInfo(GameMsgBase msg)
    {
        // Extra-experience changes can change whether an experience buff is active, so the icon is
        // recomputed, and the open board's gene list too.
        SetBuffIcon();
        if (m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshGene();
        }
    }

    // 星座变更
    void OnChangeConstellation(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeConstellationRes rsp = (GameMsg_S2C_ChangeConstellationRes)msg;
        // Only a successful change (result 0) with the board open refreshes the constellation.
        // Failures produce no feedback here.
        if (rsp.m_nRes == 0 && m_bAlreadyShowInfo)
        {
            m_BoardControl.RefreshConstellation();
        }
    }
    #endregion
}
