/*
 * Shows another player's info card. It fills in their name, sex, VIP marks, equipment, info,
 * achievement, wish list and medal tabs, and it displays a 3D model of the player and their pet.
 * If the player has a couple, it also shows the couple's model and pet playing paired animations.
 * OnShowWnd takes the PlayerCardInfo from the window data and starts the PrepareAllInfo and
 * LoadingHeadImage coroutines. PrepareAllInfo builds the model, then either marks the window ready
 * or asks the server for the couple's info. The reply starts ShowCoupleModel, which loads the
 * couple animations and plays them. Server replies registered in Start drive the send-wish panel,
 * friend and blacklist tips, dance-group info and medal icons. OnHideWnd stops the coroutines,
 * releases the animations and destroys every model.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.Medal;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Medal;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Pet;

/// <summary>
/// Most handlers read m_PlayerInfo, so they assume OnShowWnd has already received a PlayerCardInfo
/// through ExData.
/// </summary>
public class InfocardUI_Control : UIWnd
{
    /// <summary>
    /// 互动的类型
    /// </summary>
    private enum MenuType
    {
        /// <summary>
        /// Info is also reached through the default branch of SortBtns, so any value not listed
        /// there opens the basic-info tab.
        /// </summary>
        Info,
        Achieve,
        Wish,
        Medal,
    }

    /// <summary>
    /// Of the four content panels (information, achieve, wish object, medal), SortBtns hides all of
    /// them and then turns on exactly one.
    /// </summary>
    [SerializeField]
    private InfocardUI_Infomation m_InfomationControl = null;
    [SerializeField]
    private InfocardUI_Achieve m_AchieveControl = null;
    [SerializeField]
    private MedalUI_MedalInfoCardEquip m_MedalControl = null;
    [SerializeField]
    private InfocardUI_WishList m_WishList = null;
    [SerializeField]
    private GameObject m_WishControl = null;
    /// <summary>
    /// The send-wish panel is hidden each time PrepareAllInfo runs and appears only after
    /// OnGetSomeGoodsResult receives usable goods data.
    /// </summary>
    [SerializeField]
    private InfocardUI_SendWish m_SendWishControl = null;
    [SerializeField]
    private InfocardUI_EquiptList m_EquiptList = null;

    [SerializeField]
    private UILabel m_PlayerName = null;
    [SerializeField]
    private UISprite m_PlayerSexBoy = null;
    /// <summary>
    /// Only one of the two sex sprites is active, chosen by m_nSex == 1 in PrepareAllInfo.
    /// </summary>
    [SerializeField]
    private UISprite m_PlayerSexGirl = null;
    [SerializeField]
    private UISprite m_spriteVIPLevel = null;

    /// <summary>
    /// SortBtns clears the checked sprites for info, wish and medal only; the achieve tab has no
    /// checked sprite of its own.
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_InfoBtn = null;
    [SerializeField]
    private GameObject m_InfoCheckedSprite = null;
    [SerializeField]
    private UICheckboxExtern m_AchieveBtn = null;
    [SerializeField]
    private UICheckboxExtern m_WishBtn = null;
    [SerializeField]
    private GameObject m_WishCheckedSprite = null;
    /// <summary>
    /// This second wish sprite is touched only by the HideForIos branch of PrepareAllInfo; SortBtns
    /// leaves it alone.
    /// </summary>
    [SerializeField]
    private GameObject m_WishCheckedSprite2 = null;
    [SerializeField]
    private UICheckboxExtern m_MedalBtn = null;
    [SerializeField]
    private GameObject m_MedalCheckedSprite = null;

    /// <summary>
    /// These two corners give the screen rectangle passed to CreateUIRoleCamera for the viewed
    /// player's model camera.
    /// </summary>
    [SerializeField]
    private Transform m_ShowRectTL = null;
    [SerializeField]
    private Transform m_ShowRectBR = null;
    /// <summary>
    /// m_TransPetBR bounds the view for a single pet. m_TransPetBR_TwoPet replaces it once a couple
    /// is shown, both when the couple has a pet and when they have none.
    /// </summary>
    [SerializeField]
    private Transform m_TransPetTL = null;
    [SerializeField]
    private Transform m_TransPetBR = null;
    [SerializeField]
    private Transform m_TransPetBR_TwoPet = null;
    [SerializeField]
    private Camera m_ShowCamera = null;

    [SerializeField]
    private UILabel m_PersonInfo = null;
    [SerializeField]
    private UILabel m_Achieve = null;
    [SerializeField]
    private UILabel m_Wish = null;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl = null;
    [SerializeField]
    private PetScrutinizeControl m_PetScrutinizeControl = null;

    [SerializeField]
    private GameObject m_VIPEffect = null;

    [SerializeField]
    private UIImageButton m_BtnFriendPet = null;
    /// <summary>
    /// These are anchors where ShowNewGuideArrow attaches the guide arrow, depending on the guide
    /// quest state.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideAddFriendDock = null;
    [SerializeField]
    private Transform m_NewGuideCloseDock = null;

    // 已展示的勋章列表
    [SerializeField]
    private MedalGlodIcon[] m_arrMedalIcon = null;

    /// <summary>
    /// Initialised in OnShowWnd and opened with a MallGood by RequestWishItem.
    /// </summary>
    [SerializeField]
    private DesireControl m_Desire = null;

    //玩家模型
    PlayerBase m_ModelPlayer = null;
    /// <summary>
    /// Created only by ShowCoupleModel. OnGetPersonInfoResult starts that coroutine only while this
    /// is null, so one card never gets two couple models.
    /// </summary>
    PlayerBase m_CouplePlayer = null;
    PetBaseInfo m_PetInfo = null;
    Pet m_PetModel = null;
    Pet m_CouplePetModel = null;
    /// <summary>
    /// Holds the key returned by whichever pet created the UI pet camera. ShowCouplePetModel reuses
    /// it to refresh that camera, and HidePetModel resets it to 0.
    /// </summary>
    int m_nPetCameraKey = 0;

    /// <summary>
    /// Set from wndData.ExData in OnShowWnd. If a later OnShowWnd arrives without ExData, the
    /// previous value stays.
    /// </summary>
    private PlayerCardInfo m_PlayerInfo = null;

    /// <summary>
    /// The boy and girl lists are read in parallel by index, so the same index gives a matching
    /// pair of clips. They are filled in ShowCoupleModel and released and nulled in
    /// HidePlayerModel.
    /// </summary>
    private List<string> m_boyAniList = null;
    private List<string> m_girlAniList = null;
    /// <summary>
    /// Ends up as the smaller number of couple pet clips across both pets. For example, if the
    /// first pet has 3 clips the value is 3; a second pet with 2 lowers it to 2; a second pet with
    /// 5 leaves it at 3.
    /// </summary>
    private int m_nCouplePetAniCount = 0;
    /// <summary>
    /// Reserved by RegistModelPosition in OnShowWnd and handed back in OnHideWnd. Models copy its
    /// x, and the couple copies the whole vector.
    /// </summary>
    private Vector3 m_playerPosition = ObjectPositionData.DefaultPositon;

    #region UIWnd Interface

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        // Register the net msg processors.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_MallSomeGoodsResult, OnGetSomeGoodsResult);
        // Several of these replies answer requests this window sends: goods results come from
        // RequestSendItem, medal info from PrepareAllInfo, simple dance-group info from
        // RequestShowDanceGroup, and person-board info from the couple request.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SENDFRIENDDESIRESUCC, OnGetSendWishSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SENDFRIENDDESIREFAIL, OnGetSendWishFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUC, OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUC, OnAcceptFriendSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ADDBLACKLISTSUCC, OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GetSimpleGroupInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_PERSON_BOARD_INFO_RESULT, OnGetPersonInfoResult);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnGetApplyResult);
    }

    /// <summary>
    /// The countdown lasts while PlayAinmationEvent keeps firing. Each event resets it to 2
    /// seconds, and only about 2 seconds without an event lets Update pick a new clip.
    /// </summary>
    float interval = 2;     // 答案动作播放事件的间隔
    bool startWatch = false;    // 开始检测停止动作，因为播放到最后一帧会卡住，所以加个定时器，长时间不调用动作播放事件则播放新动作

    /// <summary>
    /// Update spends the countdown only while startWatch is set. Expiry clears the flag, so
    /// PlayAnimation runs once per silence until another animation event restarts the watch.
    /// </summary>
    private void Update()
    {
        if (startWatch)
        {
            interval -= Time.deltaTime;
            // At 60 fps the countdown drops about 0.0167 per frame, so it expires after roughly
            // 120 frames without an event.
            if (interval < 0)
            {
                interval = 2;
                startWatch = false;
                PlayAnimation();
            }
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Must be paired with UnRegistModelPosition in OnHideWnd, which returns the value kept in
        // m_playerPosition.
        m_playerPosition = ObjectPositionData.RegistModelPosition();

        // Without ExData, neither info coroutine starts, so no model, text or head image is
        // refreshed for this showing.
        if (wndData != null && wndData.ExData != null)
        {
            m_PlayerInfo = (PlayerCardInfo)wndData.ExData;
            // The coroutines are started by name so that OnHideWnd can stop them by the same
            // strings.
            StartCoroutine("PrepareAllInfo");
            StartCoroutine("LoadingHeadImage");
        }

        // The friend-pet button is visible only while the pet system switch is on;
        // OnClickFriendPetBtn checks the switch again.
        if (SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.PetSystem))
        {
            m_BtnFriendPet.gameObject.SetActive(true);
        }
        else
        {
            m_BtnFriendPet.gameObject.SetActive(false);
        }

        this.m_Desire.Init();

        // The same delegates are removed in OnHideWnd. The ranking broadcast sent here with true
        // is matched there by one sent with false.
        Messenger.AddListener("NewGuide_ShowGuideArrow_BackToInfoCard", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_ShowGuideArrow_InfoCardClose", ShowNewGuideArrow);
        Messenger<bool>.Broadcast("ShowInfoCardInRanking", true, MessengerMode.DONT_REQUIRE_LISTENER);
        ShowNewGuideArrow();
    }

    public override void OnHideWnd()
    {
        // The coroutines are stopped before HidePlayerModel, so none of them keeps building models
        // or animations on objects that are about to be destroyed.
        StopCoroutine("ShowCoupleModel");
        StopCoroutine("PrepareAllInfo");
        StopCoroutine("LoadingHeadImage");
        HidePlayerModel();
        m_MedalControl.ClearAllEquipResources();
        // Releases the head image loaded by SetImage in LoadingHeadImage, keyed by the same role
        // ID.
        m_InfomationControl.ReleaseImage(m_PlayerInfo.m_nRoleID);

        Messenger<bool>.Broadcast("ShowInfoCardInRanking", false, MessengerMode.DONT_REQUIRE_LISTENER);
        m_playerPosition = ObjectPositionData.UnRegistModelPosition(m_playerPosition);

        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BackToInfoCard", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_InfoCardClose", ShowNewGuideArrow);
        HideNewGuideArrow();

        // The base hide runs last, after this window has cleaned up its own models and listeners.
        base.OnHideWnd();
    }

    #endregion

    /// <summary>
    /// 玩家头像编码加载
    /// </summary>
    private IEnumerator LoadingHeadImage()
    {
        // The nested enumerator is stepped by hand, one MoveNext per frame. Whatever it yields is
        // discarded, so its steps are paced by frames rather than by the waits it returns. The
        // same pattern is used by every loading loop in this class.
        IEnumerator itor = m_InfomationControl.SetImage(m_PlayerInfo.m_nRoleID);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 把所有信息内容写入UI
    /// </summary>
    private IEnumerator PrepareAllInfo()
    {
        // Prepare the send wish control.
        m_SendWishControl.gameObject.SetActive(false);

        // On the HideForIos switch the wish tab button and both of its checked sprites stay hidden
        // for this card.
        if (SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.HideForIos))
        {
            m_WishBtn.gameObject.SetActive(false);
            m_WishCheckedSprite.SetActive(false);
            m_WishCheckedSprite2.SetActive(false);
        }

        // Default.
        SortBtns(MenuType.Info);

        // 写入名字
        m_PlayerName.text = m_PlayerInfo.m_strName;
        // 写入VIP特效
        ushort nShowVIPLevel = 0;
        // The level counts only when m_bVip is 1. For example, m_bVip 0 with m_nVipLev 5 gives
        // level 0: the default name colour, no level sprite and whatever ShowVIPEffect decides for
        // level 0.
        if (m_PlayerInfo.m_bVip == 1)
        {
            nShowVIPLevel = m_PlayerInfo.m_nVipLev;
        }

        ShowVIPEffect(nShowVIPLevel);

        // 写入VIP名字特效颜色
        m_PlayerName.color = VIPData.GetVIPNameColor(nShowVIPLevel);
        // 写入性别
        bool isMan = (m_PlayerInfo.m_nSex == 1)?true:false;
        m_PlayerSexBoy.gameObject.SetActive(isMan);
        m_PlayerSexGirl.gameObject.SetActive(!isMan);
        // 写入VIP等级特效
        if (nShowVIPLevel > 0 && !SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.HideForIos))
        {
            m_spriteVIPLevel.gameObject.SetActive(true);
            string strSpriteName = VIPData.GetVIPSpriteName(true, nShowVIPLevel);
            m_spriteVIPLevel.spriteName = strSpriteName;
        }
        else
        {
            m_spriteVIPLevel.gameObject.SetActive(false);
        }

        // Write info.
        m_InfomationControl.InitInfo(m_PlayerInfo);

        // Show equiptments.
        m_EquiptList.InitEquiptItemList(m_PlayerInfo.m_ListEquip);

        // 写入模型
        IEnumerator itor = ShowPlayerModel();
        // The player model is finished before the couple request is sent, because
        // OnGetPersonInfoResult refuses the reply while m_ModelPlayer is still null.
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Check whether there is couple info.
        if (m_PlayerInfo.m_nCoupleRoleId == 0)
        {
            // With no couple the card is ready right after the model loads. Otherwise m_bReadyShow
            // is set only at the end of ShowCoupleModel.
            this.m_bReadyShow = true;
        }
        else
        {
            // The couple's appearance arrives later through OnGetPersonInfoResult.
            NetworkMgr.SendMsg(new GameMsg_C2S_GetPersonInfo { m_RoleID = m_PlayerInfo.m_nCoupleRoleId });
        }

        // Prepare equipt medal.
        m_MedalControl.DicEquipMedal.Clear();
        // Collects the union of active and shown medal IDs, each ID once, to check which ones need
        // data from the server.
        List<int> medalIDs = new List<int>();

        // Parse the equitp medal.
        {
            // DicEquipMedal keeps the first active medal of each type; later ones are only logged.
            // For example, active (type 1, id 10) and (type 1, id 11) give the dictionary {1: 10},
            // while medalIDs still gets both 10 and 11.
            for (int i = 0; i < m_PlayerInfo.m_listActiveMedals.Count; i++)
            {
                int nID = m_PlayerInfo.m_listActiveMedals[i].m_nMedalId;
                if (!m_MedalControl.DicEquipMedal.ContainsKey(m_PlayerInfo.m_listActiveMedals[i].m_nType))
                {
                    m_MedalControl.DicEquipMedal.Add(m_PlayerInfo.m_listActiveMedals[i].m_nType, nID);
                }
                else
                {
                    Debug.Log("InfocardUI_Control PrepareAllInfo, Medal has same Type key:" + m_PlayerInfo.m_listActiveMedals[i].m_nType + ",ID:" + nID);
                }

                if (!medalIDs.Contains(nID))
                {
                    medalIDs.Add(nID);
                }
            }
        }

        // Parse the show medal.
        {
            for (int i = 0; i < m_PlayerInfo.m_listShowMedals.Count; i++)
            {
                int nID = m_PlayerInfo.m_listShowMedals[i].m_nMedalId;
                if (!medalIDs.Contains(nID))
                {
                    medalIDs.Add(nID);
                }
            }
        }

        // Send net msg to server to get the lastest medal info.
        List<int> emptyIDs = MedalData.CheckEmptyIDs(medalIDs);
        // If CheckEmptyIDs returns nothing, the icons are filled at once. Otherwise only the
        // returned IDs are requested, and the medal-info reply triggers the icon refresh.
        if (emptyIDs.Count == 0)
        {
            InitMedalIconOnShow();
        }
        else
        {
            GameMsg_C2S_GetMedalInfo getMedalMsg = new GameMsg_C2S_GetMedalInfo {m_ListIDs = new List<int>(emptyIDs)};
            NetworkMgr.SendMsg(getMedalMsg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
    }

    /// <summary>
    /// The reply's content is not read here; the icons are rebuilt from MedalData.
    /// </summary>
    private void OnMsg_GetMedalInfo(LoveDance.Client.Network.GameMsgBase msg)
    {
        StartCreateMedalIconOnShow();
    }

    /// <summary>
    /// Slot i shows the i-th shown medal and the remaining slots free their resources. For example,
    /// 4 slots and 2 shown medals fill slots 0 and 1 and free slots 2 and 3. Medals beyond the slot
    /// count are not displayed.
    /// </summary>
    private void InitMedalIconOnShow()
    {
        for (int i = 0; i < m_arrMedalIcon.Length; i++)
        {
            if (i < m_PlayerInfo.m_listShowMedals.Count)
            {
                MedalInfo medalInfo = MedalData.GetMedalInfo(m_PlayerInfo.m_listShowMedals[i].m_nMedalId);
                m_arrMedalIcon[i].InitIcon(medalInfo);
            }
            else
            {
                m_arrMedalIcon[i].FreeResources();
            }
        }
    }

    /// <summary>
    /// Reached both from the info branch of SortBtns and from the medal-info reply, so the icons
    /// are refreshed each time either happens.
    /// </summary>
    private void StartCreateMedalIconOnShow()
    {
        StopCoroutine("InitMedalIconOnShow");
        StartCoroutine("InitMedalIconOnShow");
    }

    /// <summary>
    /// 选择显示的区域
    /// </summary>
    private void SortBtns(MenuType menuType)
    {
        // Everything is turned off first, so exactly one panel and at most one checked sprite
        // remain on after the switch.
        m_InfomationControl.gameObject.SetActive(false);
        m_AchieveControl.gameObject.SetActive(false);
        m_WishControl.gameObject.SetActive(false);
        m_MedalControl.gameObject.SetActive(false);

        m_InfoCheckedSprite.SetActive(false);
        m_WishCheckedSprite.SetActive(false);
        m_MedalCheckedSprite.SetActive(false);

        switch (menuType)
        {
            // Besides showing the panel, the info tab refreshes the shown medal icons.
            default: // 基本信息
                m_InfoBtn.CheckedInstantly = true;
                m_InfoCheckedSprite.SetActive(true);
                m_InfomationControl.gameObject.SetActive(true);
                StartCreateMedalIconOnShow();
                break;

            case MenuType.Achieve:
                m_AchieveBtn.CheckedInstantly = true;
                m_AchieveControl.gameObject.SetActive(true);
                break;

            case MenuType.Wish:
                this.m_WishBtn.CheckedInstantly = true;
                m_WishCheckedSprite.SetActive(true);
                m_WishControl.gameObject.SetActive(true);
                break; ;

            case MenuType.Medal:
                this.m_MedalBtn.CheckedInstantly = true;
                m_MedalCheckedSprite.SetActive(true);
                m_MedalControl.gameObject.SetActive(true);
                // The medal tab also asks its control to display the current medal page each time
                // it opens.
                m_MedalControl.ShowMedalUsingPage();
                break; ;
        }
    }

    /// <summary>
    /// 显示对方模型
    /// </summary>
    private IEnumerator ShowPlayerModel()
    {
        // Runs only when no model exists yet. A second call leaves the current player and pet
        // untouched.
        if (null == m_ModelPlayer)
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = m_PlayerInfo.m_nRoleID;
            attr.m_strRoleName = m_PlayerInfo.m_strName;
            attr.m_bIsBoy = (m_PlayerInfo.m_nSex == 1) ? true : false;
            attr.m_nSkinColor = m_PlayerInfo.m_bSkin;
            m_ModelPlayer = PlayerManager.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket, m_PlayerInfo.m_GenePacket);

            IEnumerator itor = m_ModelPlayer.CreatePhysics(false, PhysicsType.Player);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Only x comes from the reserved position; y and z stay as set when the model was
            // created.
            Vector3 vec = m_ModelPlayer.transform.position;
            vec.x = m_playerPosition.x;
            m_ModelPlayer.transform.position = vec;

            m_ModelPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera, new CameraLevel(CameraLevel.UIPlayer));
            
            m_ScrutinizeControl.TargetPlayer = m_ModelPlayer;

            // Check whether has pet.
            if (m_PlayerInfo.m_bHasPet && m_PlayerInfo.m_PlayerPet != null && m_PlayerInfo.m_PlayerPetSkill != null)
            {
                // The pet is built only when the flag and both the pet and skill data are present.
                // m_PetInfo stays null otherwise, which later makes the friend-pet button show its
                // no-pet tip.
                m_PetInfo = new PetBaseInfo();
                m_PetInfo.SetPetInfo(m_PlayerInfo.m_PlayerPet);
                m_PetInfo.SetPetSkill(m_PlayerInfo.m_PlayerPetSkill);

                itor = ShowPetModel();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    private IEnumerator ShowPetModel()
    {
        if (null != m_PetInfo)
        {
            PetImageInfo tempImageInfo = PetMgr.GetPetImageInfoByTypeID(m_PetInfo.m_nPetTypeID);
            if (null != tempImageInfo)
            {
                // 因为玩法上GetPlayerPet需要是PlayerPet类型，不能直接传入和玩家自己同样需要的PetBaseInfo
                // 会因为同一个parent数据下的其他child数据发生更改导致PlayerPet的数据丢失
                PlayerPet petInfo = PlayerPet.CopyFrom(m_PetInfo);
                // The model is built from a copy, so the PlayerPet handed to CreatePetLogic does
                // not share state with m_PetInfo.
                m_PetModel = Pet.CreatePetLogic(petInfo, m_PlayerInfo.m_nRoleID, false);

                IEnumerator itor = m_PetModel.CreatePetPhysics(true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                Vector3 tempPos = m_PetModel.transform.position;
                tempPos.x = m_playerPosition.x;
                m_PetModel.transform.position = tempPos;

                // The returned camera key is kept for later refresh and destruction, and the
                // scrutinize control is bound to this pet with that key.
                m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransPetTL.position, m_TransPetBR.position, m_ShowCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
            }
            else
            {
                Debug.LogError("Pet Image Info not Exist. Pet Type ID : " + m_PetInfo.m_nPetTypeID);
            }
        }
    }

    /// <summary>
    /// Same construction as ShowPetModel, but for the couple's pet under the couple's role ID. This
    /// coroutine only adjusts or creates the shared pet camera.
    /// </summary>
    private IEnumerator ShowCouplePetModel(PetBaseInfo couplePet, uint coupleRoleID)
    {
        if (null != couplePet)
        {
            PetImageInfo tempImageInfo = PetMgr.GetPetImageInfoByTypeID(couplePet.m_nPetTypeID);
            if (null != tempImageInfo)
            {
                // 因为玩法上GetPlayerPet需要是PlayerPet类型，不能直接传入和玩家自己同样需要的PetBaseInfo
                // 会因为同一个parent数据下的其他child数据发生更改导致PlayerPet的数据丢失
                PlayerPet petInfo = PlayerPet.CopyFrom(couplePet);
                m_CouplePetModel = Pet.CreatePetLogic(petInfo, coupleRoleID, false);

                IEnumerator itor = m_CouplePetModel.CreatePetPhysics(true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                Vector3 tempPos = m_CouplePetModel.transform.position;
                tempPos.x = m_playerPosition.x;
                m_CouplePetModel.transform.position = tempPos;

                // With the player's own pet present, the existing camera is stretched to the
                // two-pet rectangle and the couple pet switches to the World style. Without it,
                // the couple pet creates the camera, takes the shared key and takes over the
                // scrutinize control.
                if (null != m_PetModel)
                {
                    // 小小修改下自己的
                    m_CouplePetModel.CurrentStyle = PlayerStyleType.World;
                    m_PetModel.RefreshUIPetCamera(m_TransPetTL.position, m_TransPetBR_TwoPet.position, m_ShowCamera, m_nPetCameraKey);
                }
                else
                {
                    m_nPetCameraKey = m_CouplePetModel.CreateUIPetCamera(m_TransPetTL.position, m_TransPetBR_TwoPet.position, m_ShowCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                    m_PetScrutinizeControl.InitControl(m_CouplePetModel, m_nPetCameraKey);
                }
            }
            else
            {
                Debug.LogError("Pet Image Info not Exist. Pet Type ID : " + couplePet.m_nPetTypeID);
            }
        }
    }

    /// <summary>
    /// 关闭对方模型
    /// </summary>
    private void HidePlayerModel()
    {
        // Reset the action event timer.
        interval = 2;
        // The timer is reset first so Update cannot call PlayAnimation after the clip lists are
        // nulled and the models destroyed below.
        startWatch = false;

        // Release the animation.
        List<string> aniToRelease = new List<string>();
        // Both lists are gathered and released by name through AnimationLoader, then dropped so
        // PlayAnimation and later calls start fresh.
        if (null != m_boyAniList)
        {
            aniToRelease.AddRange(m_boyAniList);
        }
        if (null != m_girlAniList)
        {
            aniToRelease.AddRange(m_girlAniList);
        }
        for (int i = 0; i < aniToRelease.Count; i++)
        {
            AnimationLoader.ReleaseSignleAnimation(aniToRelease[i]);
        }
        m_boyAniList = null;
        m_girlAniList = null;

        if (m_ModelPlayer != null)
        {
            // The field is cleared before DestroyPlayerImmediate. Because every destroyed field is
            // nulled, a second HidePlayerModel call, as from OnClickCloseBtn then OnHideWnd, finds
            // nothing left to destroy.
            PlayerBase tempPlayer = m_ModelPlayer;
            m_ModelPlayer = null;
            tempPlayer.DestroyPlayerImmediate();
        }

        if (null != m_CouplePlayer)
        {
            PlayerBase tempPlayer = m_CouplePlayer;
            m_CouplePlayer = null;
            tempPlayer.DestroyPlayerImmediate();
        }

        HidePetModel();
    }

    /// <summary>
    /// Each pet destroys its UI camera using the shared key before being destroyed itself, and the
    /// key is zeroed after each.
    /// </summary>
    private void HidePetModel()
    {
        if (null != m_PetModel)
        {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPetModel = m_PetModel;
            m_PetModel = null;
            tempPetModel.DestroyPetSync();
        }

        if (null != m_CouplePetModel)
        {
            m_CouplePetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPetModel = m_CouplePetModel;
            m_CouplePetModel = null;
            tempPetModel.DestroyPetSync();
        }

        // Clearing the pet info makes OnClickFriendPetBtn show the no-pet tip until a model with a
        // pet is built again.
        m_PetInfo = null;
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        // Models are destroyed before the window is hidden.
        HidePlayerModel();
        UIMgr.HideUI(UIID);
    }
    /// <summary>
    /// 点击聊天按钮
    /// </summary>
    private void OnClickChatBtn()
    {
        // Opens private chat with this player. The input text is set only if the chat control's
        // static instance exists after the synchronous show.
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = m_PlayerInfo.m_nRoleID;
        param.m_Name = m_PlayerInfo.m_strName;
        param.m_Channel = ChatChannel.Private;

        UIMgr.ShowUISync(UIFlag.UI_Chat, param, UIID);
        if (null != ChatUI_Ctrl.Singletion)
        {
            ChatUI_Ctrl.Singletion.SetInputText(param);
        }
    }
    /// <summary>
    /// 点击发邮件按钮
    /// </summary>
    private void OnClickMailBtn()
    {
        // Opens the mail writer addressed to this player with an empty default title.
        MailWriterParam param = new MailWriterParam();
        param.m_RoleId = m_PlayerInfo.m_nRoleID;
        param.m_RoleName = m_PlayerInfo.m_strName;
        param.m_DefaultTitle = string.Empty;

        UIMgr.ShowUISync(UIFlag.UI_MailWriter, param, UIID);
    }
    /// <summary>
    /// 点击加好友
    /// </summary>
    private void OnClickAddFriendBtn()
    {
        // The friend request carries the card's role ID, name, sex and VIP data, with VIP reduced
        // to a bool from m_bVip == 1. Success comes back through OnSendFriendApplySuc.
        MainLogic.RequestAddFriend(
            new FriendInfo {
                m_nRoleID           = m_PlayerInfo.m_nRoleID
                , m_strRoleName     = m_PlayerInfo.m_strName
                , m_nSex            = m_PlayerInfo.m_nSex
                , m_bIsVIP          = (m_PlayerInfo.m_bVip == 1)
                , m_nVIPLevel       = m_PlayerInfo.m_nVipLev
            });
    }

    /// <summary>
    /// 点击加黑名单
    /// </summary>
    private void OnClickAddBlackBtn()
    {
        // Same data as the friend request but without sex. Success is reported by
        // OnBlackListAddSucc.
        MainLogic.RequestForbidFriend(
            new FriendInfo
            {
                m_nRoleID = m_PlayerInfo.m_nRoleID
                ,m_strRoleName = m_PlayerInfo.m_strName
                ,m_bIsVIP = (m_PlayerInfo.m_bVip == 1)
                ,m_nVIPLevel = m_PlayerInfo.m_nVipLev
            });
    }
    /// <summary>
    /// 点击基本信息按钮
    /// </summary>
    private void OnClickInfoBtn()
    {
        SortBtns(MenuType.Info);
    }

    /// <summary>
    /// 点击成就按钮
    /// </summary>
    private void OnClickAchieveBtn()
    {
        SortBtns(MenuType.Achieve);
    }

    /// <summary>
    /// 点击愿望单按钮
    /// </summary>
    private void OnClickWishBtn()
    {
        // The wish list is rebuilt from m_ListDesire each time the tab is clicked, so removals
        // made by OnGetSendWishSuc show up.
        SortBtns(MenuType.Wish);
        m_WishList.InitWishItemList(this.m_PlayerInfo.m_ListDesire);
    }

    /// <summary>
    /// 点击勋章按钮
    /// </summary>
    private void OnClickMedalBtn()
    {
        SortBtns(MenuType.Medal);
    }

    /// <summary>
    /// 点击全套购买按钮
    /// </summary>
    private void OnClickBuyAllBtn()
    {
        // Puts every equipped item of the card into the info-card cart.
        RequestBuyAll(m_PlayerInfo.m_ListEquip);
    }

    /// <summary>
    /// 点击查看好友宠物按钮
    /// </summary>
    private void OnClickFriendPetBtn()
    {
        if (SystemManager.SysMgr.GetFunctionState(LoveDance.Client.Common.FunctionSwitch.PetSystem))
        {
            // On the New package type the pet window is replaced by a prompt to download the
            // remaining package, filled with GlobalValue.PackageSize.
            if (CommonValue.s_PackageType == Package_Type.New)
            {
                // 开启下载提示
                string strDownLoadTips = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[]{string.Empty, GlobalValue.PackageSize});
                TipsBoxMgr.ShowYesNoTipsBox(strDownLoadTips, GlobalFunc.ShowDownloadPackage, null);
            }
            else
            {
                // Needs m_PetInfo, which exists only after ShowPlayerModel has built a pet. Until
                // then, or without a pet, the no-pet tip is shown.
                if (null != m_PlayerInfo && m_PlayerInfo.m_bHasPet && null != m_PetInfo)
                {
                    // Connect the pet.
                    PetInfoWndParam param = new PetInfoWndParam();
                    param.m_UIFrom = UIID;
                    param.m_ExtraObject = m_PlayerInfo.m_nRoleID;
                    param.m_PetBaseInfo = this.m_PetInfo;
                    UIMgr.ShowUISync(UIFlag.UI_PetInfomation, param, UIID);
                }
                else
                {
                    // 如果没有宠物，则提示“没有宠物”
                    string strNoPetTips = SystemTips.GetTipsContent("Pet_Infomation_FriendNoPet");
                    TipsBoxMgr.ShowOKTipsBox(strNoPetTips, null);
                }
            }
        }
        else
        {
            // 宠物功能维护中提示。
            string strNoPetTips = SystemTips.GetTipsContent("Pet_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(strNoPetTips, null);
        }
    }

    /// <summary>
    /// 请求查找玩家
    /// </summary>
    public void RequestFindPlayer(uint roleID)
    {
    }

    /// <summary>
    /// 请求购买商品
    /// </summary>
    public void RequestBuyItem(uint itemID)
    {
        // The cart is cleared first, so the info-card cart opens with only this one item.
        MallCartData.Clear();

        CartControl.CartType cartType = CartControl.CartType.InfoCard;
        List<uint> itemList = new List<uint>();
        itemList.Add(itemID);
        CartControl.CallMallCart(cartType, itemList);
    }
    /// <summary>
    /// 请求购买全部内容
    /// </summary>
    public void RequestBuyAll(List<uint> itemList)
    {
        // Same as RequestBuyItem, but hands the whole list over unchanged.
        MallCartData.Clear();

        CartControl.CartType cartType = CartControl.CartType.InfoCard;

        CartControl.CallMallCart(cartType, itemList);
    }

    /// <summary>
    /// 请求赠送商品
    /// </summary>
    public void RequestSendItem(uint itemID)
    {
        // Requests this item's goods data. OnGetSomeGoodsResult later opens the send-wish panel
        // from the reply.
        List<uint> aGoodlist = new List<uint>();
        aGoodlist.Add(itemID);
        MallUtil.RequestSomeGoods(aGoodlist);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MallSomeGoodsResult);
    }


    public void RequestWishItem(uint itemID)
    {
        // If ItemDataMgr has no entry for the ID, an empty MallGood is still passed to the desire
        // control.
        MallGood goodInfo = new MallGood();
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (null != itemInfo)
        {
            goodInfo.m_nType        = itemID;
            goodInfo.m_ItemInfo     = itemInfo;
        }
        m_Desire.OnShow(goodInfo);
    }

    public void RequestShowDanceGroup(uint id)
    {
        // The reply is shown by GetSimpleGroupInfo.
        GameMsg_C2S_GetDanceGroupInfo sendMsg = new GameMsg_C2S_GetDanceGroupInfo();
        sendMsg.m_nGroupID = id;
        NetworkMgr.SendMsg(sendMsg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo);
    }

    /// <summary>
    /// Call back for getting some goods result.
    /// </summary>
    private void OnGetSomeGoodsResult(GameMsgBase msg)
    {
        MallGood goodInfo = null;
        XQHashtable typeHashTable = null;

        LoveDance.Client.Network.Mall.GameMsg_S2C_MallSomeGoodsResult getInfoResult = msg as LoveDance.Client.Network.Mall.GameMsg_S2C_MallSomeGoodsResult;
        if (getInfoResult != null)
        {
            // Only the first entry in the map's key enumeration is used; the loop breaks right
            // after it.
            foreach (uint id in getInfoResult.aGoodMap.Keys)
            {
                goodInfo = getInfoResult.aGoodMap[id] as MallGood;
                break;
            }

            // CreateTypeGoodMap also fills row through the ref argument; only the first column of
            // its result is kept.
            uint row = 0;
            XQHashtable columnHashTable = MallUtil.CreateTypeGoodMap(getInfoResult.aGoodMap, ref row);

            if (null != columnHashTable)
            {
                foreach (uint id in columnHashTable.Keys)
                {
                    typeHashTable = (XQHashtable)columnHashTable[id];
                    break;
                }
            }

            // The send-wish panel opens only when both a good and a type table were found;
            // otherwise the reply is ignored.
            if (null != goodInfo && null != typeHashTable)
            {
                m_SendWishControl.gameObject.SetActive(true);
                m_SendWishControl.InitInfo(m_PlayerInfo, goodInfo, typeHashTable);
            }
        }
    }

    private void OnGetSendWishSuc(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendDesireSec sec = msg as GameMsg_S2C_SendFriendDesireSec;
        // Acts only if the success is for the player on this card. The sent item is removed from
        // the local desire list and the wish list is redrawn.
        if (sec != null && sec.m_nRoleID == m_PlayerInfo.m_nRoleID)
        {
            // refresh the desire data.
            m_PlayerInfo.m_ListDesire.Remove(sec.m_nItemID);
            m_WishList.InitWishItemList(this.m_PlayerInfo.m_ListDesire);

            string strExceedSuc = SystemTips.GetTipsContent("Infocard_SendWishSuc");
            TipsBoxMgr.ShowOKTipsBox(strExceedSuc, null);
        }
    }

    private void OnGetSendWishFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendDesireFail fail = msg as GameMsg_S2C_SendFriendDesireFail;
        // The error string from the server is used as the key of the tip text.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    private void OnSendFriendApplySuc(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendApplySuc msgSuc = msg as GameMsg_S2C_SendFriendApplySuc;
        // After the tip, the guide arrow is placed again from NewGuideData's current step and
        // quest state.
        string strExceedSuc = SystemTips.GetTipsContent("Fri_ApplySuc", new string [] { string.Empty, msgSuc.m_strName });
        TipsBoxMgr.ShowOKTipsBox(strExceedSuc, null);
        ShowNewGuideArrow();
    }

    private void OnAcceptFriendSuc(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptApplicationSuc msgSuc = (GameMsg_S2C_AcceptApplicationSuc)msg;
        // The name is formatted through FriendData.GetFriendDisplayName for the new friend's role
        // ID and name.
        string strExceedSuc = SystemTips.GetTipsContent(
            "Fri_AddFriendSuc", 
            new string[] { 
                string.Empty, 
                FriendData.GetFriendDisplayName(msgSuc.m_FriendInfo.m_nRoleID, msgSuc.m_FriendInfo.m_strName)
            });
        TipsBoxMgr.ShowOKTipsBox(strExceedSuc, null);
    }

    private void OnBlackListAddSucc(GameMsgBase msg)
    {
        GameMsg_S2C_AddBlackListSuc msgSuc = (GameMsg_S2C_AddBlackListSuc)msg;
        string strExceedSuc = SystemTips.GetTipsContent(
            "Fri_AddBlakListSuc"
            , new string[] { 
                string.Empty
                , FriendData.GetFriendDisplayName(msgSuc.m_FriendInfo.m_nRoleID, msgSuc.m_FriendInfo.m_strName)
            });
        TipsBoxMgr.ShowOKTipsBox(strExceedSuc, null);
    }

    /// <summary>
    /// 获得舞团简易信息结果
    /// </summary>
    private void GetSimpleGroupInfo(LoveDance.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_SendSimpleDanceGroupInfo container = msg as GameMsg_S2C_SendSimpleDanceGroupInfo;
        // Opens the dance-group info window with the group data from the reply.
        UIMgr.ShowUISync(UIFlag.UI_DanceGroupInfo, container.m_GroupInfo);
    }

    /// <summary>
    /// Show the vip effect.
    /// </summary>
    private void ShowVIPEffect(ushort nVIPLevel)
    {
        // 是否显示VIP的效果
        bool bShowVIPEffect = false;

        // The effect object is on only when a privilege entry exists for the level and that entry
        // sets m_bExclusiveSelfInfoBoard.
        CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
        if (info != null && info.m_bExclusiveSelfInfoBoard)
        {
            bShowVIPEffect = true;
        }

        m_VIPEffect.SetActive(bShowVIPEffect);
    }

    /// <summary>
    /// 个人面板返回消息
    /// </summary>
    private void OnGetPersonInfoResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetPersonInfoResult getInfoResult = msg as GameMsg_S2C_GetPersonInfoResult;

        // A reply is accepted only if it is for this card's couple, the player's own model exists
        // and no couple model has been made yet. Unrelated or repeated replies therefore start
        // nothing.
        if (getInfoResult.personInfo != null && getInfoResult.personInfo.m_nRoleId != 0
            && m_PlayerInfo != null && getInfoResult.personInfo.m_nRoleId == m_PlayerInfo.m_nCoupleRoleId
            && m_ModelPlayer != null && m_CouplePlayer == null)
        {
            // Started by name with the person info as argument, so OnHideWnd can stop it with
            // StopCoroutine("ShowCoupleModel").
            StartCoroutine("ShowCoupleModel", getInfoResult.personInfo);
        }
    }

    // Create the model and play the couple animations.
    private IEnumerator ShowCoupleModel(object personInfoObject)
    {
        PersonInfo personInfo = (PersonInfo)personInfoObject;

        IEnumerator itor = null;

        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = personInfo.m_roleName;
        attr.m_bIsBoy = (personInfo.m_cSex == 1);
        attr.m_nSkinColor = personInfo.m_cSkin;
        attr.m_nRoleID = personInfo.m_nRoleId;
        // Built from the reply's item and gene packets, the same way ShowPlayerModel builds the
        // viewed player.
        m_CouplePlayer = PlayerManager.CreateLogic(attr, true, personInfo.m_ItemPacket, personInfo.m_GenePacket, false);

        itor = m_CouplePlayer.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Set the position.
        m_CouplePlayer.transform.position = m_playerPosition;
        // The couple takes the full reserved position, not just x, and uses the World style.
        m_CouplePlayer.CurrentStyle = PlayerStyleType.World;

        // Set the layer.
        CommonFunc.SetLayer(m_CouplePlayer.gameObject, GameLayer.Player_UI, true, GameLayer.NONE);
        // Sized now so it is right while animations load; both players are sized again after
        // preparation.
        ResetRoleSize(m_CouplePlayer);

        m_CouplePlayer.EnableLightProb(false);

        if (personInfo.m_bHasPet && personInfo.m_PlayerPet != null && personInfo.m_PlayerPetSkill != null)
        {
            // The couple's pet gets the wider camera through ShowCouplePetModel. If the couple has
            // no pet, the branch below widens the player's own pet camera instead.
            PetBaseInfo tempPetInfo = new PetBaseInfo();
            tempPetInfo.SetPetInfo(personInfo.m_PlayerPet);
            tempPetInfo.SetPetSkill(personInfo.m_PlayerPetSkill);
            itor = ShowCouplePetModel(tempPetInfo, personInfo.m_nRoleId);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (null != m_PetModel)
        {
            // If the couple do not have a pet, then change my camera.
            m_PetModel.RefreshUIPetCamera(m_TransPetTL.position, m_TransPetBR_TwoPet.position, m_ShowCamera, m_nPetCameraKey);
        }

        // Get the couple animation.
        m_boyAniList = CoupleAnimationMgr.GetCoupleAnimation(true);
        // The two lists are used as index-matched pairs. A count mismatch is only logged, and
        // PlayAnimation draws its index from the girl list's count.
        m_girlAniList = CoupleAnimationMgr.GetCoupleAnimation(false);
        if (m_boyAniList.Count != m_girlAniList.Count)
        {
            Debug.LogError("PersonalBoard_ShowBodyCtrl couple animation data error");
        }

        // Prepare the coupler animation.
        itor = PrepareCoupleAnimation(m_ModelPlayer, m_boyAniList, m_girlAniList);
        // Each player loads the list matching its sex as given by GetPlayerSexType, so a pair can
        // load the boy list for one model and the girl list for the other.
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = PrepareCoupleAnimation(m_CouplePlayer, m_boyAniList, m_girlAniList);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Rest the role size.
        ResetRoleSize(m_ModelPlayer);
        // Scales are applied again after the animations are prepared, following the same sex rule.
        ResetRoleSize(m_CouplePlayer);

        // Couple pet animations are prepared only when both pets exist. Each pet takes its owner's
        // sex, and this sets m_nCouplePetAniCount.
        if (null != m_PetModel && null != m_CouplePetModel)
        {
            // Pet have been prepared when it was created.
            // Prepare the couple animation.
            itor = PrepareCouplePetAnimation(m_PetModel, m_ModelPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = PrepareCouplePetAnimation(m_CouplePetModel, m_CouplePlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Play the couple animation.
        PlayAnimation();
        // The card counts as ready only after the first couple clip starts.
        this.m_bReadyShow = true;
    }

    /// <summary>
    /// 播放指定动作
    /// </summary>
    private void PlayAnimation()
    {
        // One random index in [0, count) selects both clips, so the pair stays in step. For
        // example, count 3 with index 1 plays boy[1] on the male model and girl[1] on the female
        // one.
        int count = m_girlAniList.Count;
        int index = UnityEngine.Random.Range(0,count);
        string boyAni = m_boyAniList[index];
        string girlAni = m_girlAniList[index];

        PlayAnimation(m_ModelPlayer, boyAni, girlAni);
        PlayAnimation(m_CouplePlayer, boyAni, girlAni);

        // The pets get their own random index in [0, m_nCouplePetAniCount), used for both pets;
        // with no clips counted the pets are left alone.
        if (null != m_PetModel && null != m_CouplePetModel && m_nCouplePetAniCount > 0)
        {
            index = UnityEngine.Random.Range(0, m_nCouplePetAniCount);

            PetWorldStyle tempPetStyle = (PetWorldStyle)m_PetModel.PetStyle;
            if (null != tempPetStyle)
            {
                tempPetStyle.PlayCoupleAnimation(index);
            }
            tempPetStyle = (PetWorldStyle)m_CouplePetModel.PetStyle;
            if (null != tempPetStyle)
            {
                tempPetStyle.PlayCoupleAnimation(index);
            }
        }
    }

    /// <summary>
    /// The clip is picked from the computed sex, not from the model's attribute alone, so the role
    /// matching m_nSmallRoleId always plays the girl clip.
    /// </summary>
    private void PlayAnimation(PlayerBase player, string boyAni, string girlAni)
    {
        LoveDance.Client.Common.Sex_Type sex_Type = GetPlayerSexType(player);
        PlayerWorldStyle tempStyle = (PlayerWorldStyle)player.RoleStyle;
        if (null != tempStyle)
        {
            if (sex_Type == LoveDance.Client.Common.Sex_Type.Male)
            {
                tempStyle.PlaySingleAnimation(boyAni);
            }
            else
            {
                tempStyle.PlaySingleAnimation(girlAni);
            }
        }
    }

    // Prepare the animation object.
    private IEnumerator PrepareCoupleAnimation(PlayerBase player, List<string> boyAniList, List<string> girlAniList)
    {
        // Get the player sex.
        LoveDance.Client.Common.Sex_Type sexType = GetPlayerSexType(player);
        // Chooses which of the two clip lists this model loads.
        List<string> aniList = null;
        PlayerWorldStyle style = (PlayerWorldStyle)player.RoleStyle;

        if (sexType == LoveDance.Client.Common.Sex_Type.Male)
        {
            aniList = boyAniList;
        }
        else
        {
            aniList = girlAniList;
        }

        if (style != null)
        {
            // If the style is missing, the error is logged and nothing is prepared for this model.
            bool isBoy = (sexType == LoveDance.Client.Common.Sex_Type.Male) ? true : false;
            IEnumerator itor = style.PrepareCoupleAnimation(isBoy, this.gameObject, aniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("PlayerWorldStyle can not be null.");
        }
    }

    // Prepare the coupled pet animation.
    private IEnumerator PrepareCouplePetAnimation(Pet playerPet, PlayerBase player)
    {
        if (null != playerPet)
        {
            // With no owner the pet is treated as a boy's pet.
            LoveDance.Client.Common.Sex_Type tempSex = LoveDance.Client.Common.Sex_Type.Male;
            bool isBoy = true;
            if (null != player)
            {
                tempSex = GetPlayerSexType(player);
                isBoy = (tempSex == LoveDance.Client.Common.Sex_Type.Male) ? true : false;
            }

            PetWorldStyle tempStyle = (PetWorldStyle)playerPet.PetStyle;
            if (null != tempStyle && tempStyle.OwnerPetAniInfo != null)
            {
                string[] aniArray = null;
                if (isBoy)
                {
                    aniArray = tempStyle.OwnerPetAniInfo.m_strCoupleBoyAni.Split(',');
                }
                else
                {
                    aniArray = tempStyle.OwnerPetAniInfo.m_strCoupleGirlAni.Split(',');
                }
                // Each call keeps the smaller value: 0 or a count at least as large as this pet's
                // clip list is replaced, and a smaller existing count is kept.
                if (m_nCouplePetAniCount == 0 || m_nCouplePetAniCount >= aniArray.Length)
                {
                    m_nCouplePetAniCount = aniArray.Length;
                }

                IEnumerator itor = tempStyle.PrepareCoupleAnimation(isBoy);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Sex comes from RoleAttr.IsBoy unless the card has a nonzero m_nSmallRoleId.
    /// </summary>
    private LoveDance.Client.Common.Sex_Type GetPlayerSexType(PlayerBase player)
    {
        LoveDance.Client.Common.Sex_Type sexType = player.RoleAttr.IsBoy ? LoveDance.Client.Common.Sex_Type.Male : LoveDance.Client.Common.Sex_Type.Female;
        // When it is set, the role with that ID counts as Female and every other role as Male. For
        // example, with m_nSmallRoleId 42, role 42 is Female even if IsBoy is true.
        if (m_PlayerInfo.m_nSmallRoleId != 0)
        {
            if (player.RoleAttr.RoleID == m_PlayerInfo.m_nSmallRoleId)
            {
                sexType = LoveDance.Client.Common.Sex_Type.Female;
            }
            else
            {
                sexType = LoveDance.Client.Common.Sex_Type.Male;
            }
        }

        return sexType;
    }

    /// <summary>
    /// Males are scaled uniformly by 1.058 and everyone else by 1. For example, a male model
    /// becomes (1.058, 1.058, 1.058).
    /// </summary>
    private void ResetRoleSize(PlayerBase player)
    {
        //玩家缩放比例
        LoveDance.Client.Common.Sex_Type sexType = GetPlayerSexType(player);
        Vector3 scale = Vector3.one;
        if (sexType == LoveDance.Client.Common.Sex_Type.Male)
        {
            scale = Vector3.one * 1.058f;
        }
        player.transform.localScale = scale;
    }

    /// <summary>
    /// Each animation event restarts the 2-second watch, so a new clip is chosen only after the
    /// events stop.
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        interval = 2;
        startWatch = true;
    }

    private void ShowNewGuideArrow()
    {
        // Acts only during the add-friend guide step. A quest state below 4 points the arrow at
        // the add-friend dock from top to bottom; 4 or above points it at the close dock from left
        // to right.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            if (NewGuideData.m_GuideQuestState < 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideAddFriendDock, GuideArrowDir.T2B);
            }
            else if (NewGuideData.m_GuideQuestState >= 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.L2R);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Only during the add-friend step is the arrow detached and the close of the info card
        // broadcast.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            Messenger.Broadcast("NewGuide_ShowGuideArrow_OnCloseInfoCard", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    private void OnGetApplyResult(LoveDance.Client.Network.GameMsgBase msg)
    {
        GameMsg_S2C_RequestEnterDanceGroupResult container = msg as GameMsg_S2C_RequestEnterDanceGroupResult;
        // Only failed applications produce a tip; success shows nothing here.
        if (container.m_nResult != (byte)DanceGroupApplyFailedResult.RESULT_SUCCEED)
        {
            string tips = string.Empty;

            // If has CD time.
            if (container.m_nApplyCDTime > 0)
            {
                // The remaining time is split into hours, minutes and seconds. For example, 3725
                // gives 1 hour, 2 minutes (125 / 60) and 5 seconds.
                int hour = (int)container.m_nApplyCDTime / 3600;
                int min = (int)(container.m_nApplyCDTime % 3600) / 60;
                int sec = (int)(container.m_nApplyCDTime % 60);
                // Only the two cooldown reasons use the formatted time. Every other result looks
                // up a key built from its numeric code.
                if (container.m_nResult == (byte)DanceGroupApplyFailedResult.Reason_OrgAppliedCD)
                {
                    tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDOrg", new string [] { string.Empty, hour.ToString(), min.ToString(), sec.ToString() });
                }
                else if (container.m_nResult == (byte)DanceGroupApplyFailedResult.Reason_NewAppliedCD)
                {
                    tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_CDNew", new string [] { string.Empty, hour.ToString(), min.ToString(), sec.ToString() });
                }
                else
                {
                    tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + container.m_nResult.ToString());
                }
            }
            else
            {
                tips = SystemTips.GetTipsContent("DanceGroup_ApplyError_" + container.m_nResult.ToString());
            }
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
}
