/*
 * Shows a wedding blessing card: it fills its labels from a WeddingBlessCardInfo passed in the
 * window data, asks the server for both partners' person info, and builds their player and pet
 * models at a far-off point for UI cameras. Server replies reach OnGetPersonInfoResult, which
 * starts ShowBoyModel or ShowGirlModel; each sets a ready flag, and ShowPlayers waits for both
 * before preparing couple animations and revealing the window. After that, an animation event arms
 * a two-second countdown in Update that plays another random paired animation. ClearData tears
 * this state down before a new card is shown and when the window hides.
 */
using UnityEngine;
using System;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.StaticData;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 新婚祝福卡片
/// </summary>
public class WeddingBlessCard_Control : UIWnd
{
    [SerializeField]
    private UILabel m_groomName = null;         // 新郎姓名

    [SerializeField]
    private UILabel m_brideName = null;         // 新娘姓名

    [SerializeField]
    private UILabel m_coupleData = null;        // 情侣日期

    [SerializeField]
    private UILabel m_marriageData = null;      // 结婚日期

    [SerializeField]
    private UILabel m_blessValue = null;        // 祝福值

    [SerializeField]
    private UILabel m_rankValue = null;         // 排行

    [SerializeField]
    private UILabel m_intimacyValue = null;     // 亲密值

    [SerializeField]
    private UILabel m_loveDeclaration = null;   // 爱情宣言

    /// <summary>
    /// Parent handed to the photo capture control; it is attached only when the card belongs to the
    /// local married couple.
    /// </summary>
    [SerializeField]
    private Transform m_CaptureDock = null;

    /// <summary>
    /// The world positions of this and m_ShowRectBR are the corners that bound the groom's UI role
    /// camera.
    /// </summary>
    [SerializeField]
    private Transform m_ShowRectTL = null;

    [SerializeField]
    private Transform m_ShowRectBR = null;

    /// <summary>
    /// The world positions of this and m_PetShowRectBR are the corners that bound the pet UI
    /// camera.
    /// </summary>
    [SerializeField]
    private Transform m_PetShowRectTL = null;

    [SerializeField]
    private Transform m_PetShowRectBR = null;

    /// <summary>
    /// The same camera is passed both to the groom's role camera and to the pet camera.
    /// </summary>
    [SerializeField]
    private Camera m_ShowCamera = null;

    /// <summary>
    /// Given the groom player as its target once his model is built.
    /// </summary>
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl = null;


    [SerializeField]
    private PetScrutinizeControl m_PetScrutinizeControl = null;

    /// <summary>
    /// Toggled off when a photo starts and back on when it ends; every entry must be non-null or
    /// the loop throws.
    /// </summary>
    [SerializeField]
    private GameObject[] m_HiddenUI;                // 在拍照时暂时关闭的UI

    private PlayerBase m_GroomPlayer;               // 新郎玩家

    private PlayerBase m_BridePlayer;               // 新娘玩家

    private Pet m_GroomPet;                         //新郎宠物

    private Pet m_BridePet;                         //新娘宠物

    /// <summary>
    /// Zero means no pet camera exists yet; whichever pet finishes loading first creates the camera
    /// and stores its key here, so a later pet only switches to world style.
    /// </summary>
    private int m_nPetCameraKey = 0;                // 当前宠物摄像机Key
   
    /// <summary>
    /// Models are moved to this far-off world point so they sit outside the main scene while the UI
    /// cameras frame them.
    /// </summary>
    private Vector3 m_playerPosition = new Vector3(-10000f, 0f, 0f);

    /// <summary>
    /// Exclusive upper bound for the random pet couple animation index in PlayAinmation.
    /// </summary>
    private int m_nCouplePetAniCount = 0;           // 情侣宠物动作数量

    private WeddingBlessCardInfo m_cardInfo;        // 祝福卡片数据

    /// <summary>
    /// 已经读取了人物信息
    /// </summary>
    private bool m_boyReady = false;

    /// <summary>
    /// 已经读取了人物信息
    /// </summary>
    private bool m_girlReady = false;

    /// <summary>
    /// Set by PlayAinmationEvent; while true, Update counts interval down.
    /// </summary>
    private bool startWatch = false;

    /// <summary>
    /// Groom and bride lists are paired by index, so entry i of each list plays together.
    /// </summary>
    private List<string> m_boyAniList;

    private List<string> m_girlAniList;

    /// <summary>
    /// Seconds left before the next paired animation; reset to 2.0 whenever the countdown fires or
    /// is armed again.
    /// </summary>
    private float interval = 2.0f;

    /// <summary>
    /// When interval drops below zero, about two seconds after being armed, it resets to 2.0 and
    /// disarms the watch, so one event yields exactly one new pair.
    /// </summary>
    void Update()
    {
        if(startWatch == true)
        {
            interval -= Time.deltaTime;
            if(interval < 0.0f)
            {
                interval = 2.0f;
                startWatch = false;
                PlayAinmation();
            }
        }
    }

    /// <summary>
    /// Valid card info delays showing until ShowPlayers sets m_bReadyShow; ExData of another type
    /// shows the window at once with nothing loaded, and missing data only logs an error.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            WeddingBlessCardInfo cardInfo = wndData.ExData as WeddingBlessCardInfo;
            if (cardInfo != null)
            {
                Inited(cardInfo);
            }
            else
            {
                m_bReadyShow = true;
            }
        }
        else
        {
            Debug.LogError("Init UI_WeddingBlessCard fail");
        }
    }

    public override void OnHideWnd()
    {
        // 移除拍照容器
        PhotoCaptureControl.DettachPhotoCapture();

        // Coroutines started by string name can only be stopped by that name; they are stopped
        // before ClearData so none keeps working on players or pets it destroys.
        this.StopCoroutine("ShowBoyModel");
        this.StopCoroutine("ShowGirlModel");
        this.StopCoroutine("ShowPlayers");
        ClearData();
        base.OnHideWnd();
    }

    /// <summary>
    /// Registered once for every person info reply; replies for unrelated roles are filtered in
    /// OnGetPersonInfoResult.
    /// </summary>
    void Start()
    {
        // 注册玩家人物信息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PERSON_BOARD_INFO_RESULT, OnGetPersonInfoResult);
    }

    private void Inited(WeddingBlessCardInfo cardInfo)
    {
        // 停掉协程
        this.StopCoroutine("ShowBoyModel");
        this.StopCoroutine("ShowGirlModel");
        this.StopCoroutine("ShowPlayers");

        ClearData();

        m_cardInfo = cardInfo;

        // 夫妻名称
        m_groomName.text = cardInfo.m_maleRoleName;
        m_brideName.text = cardInfo.m_femaleRoleName;

        // 情侣日期
        m_coupleData.text = CommonFunc.GetDateTimeByInt32From1970((int)cardInfo.m_coupleData).ToString("yyyy-MM-dd");
        // 结婚日期
        m_marriageData.text = CommonFunc.GetDateTimeByInt32From1970((int)cardInfo.m_marriageData).ToString("yyyy-MM-dd");

        // 祝福值
        m_blessValue.text = cardInfo.m_blessingValue.ToString();
        // 排名
        if (cardInfo.m_rankId <= 0)
        {
            m_rankValue.text = SystemTips.GetTipsContent("No_Ranking");
        }
        else
        {
            m_rankValue.text = cardInfo.m_rankId.ToString();
        }

        // 亲密度
        m_intimacyValue.text = cardInfo.m_intimacy.ToString();

        // 爱情宣言
        m_loveDeclaration.text = cardInfo.m_loveDeclaration;

        // 分享按钮
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_HasMarried
            && CoupleData.m_pairId == cardInfo.m_coupleId)
        {
            PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
        }

        // 拉取玩家人物信息begin
        this.StartCoroutine("ShowPlayers");
    }

    /// <summary>
    /// Sends both requests and loads the paired animation lists, then yields every frame until both
    /// ready flags are set. It then drives each preparation iterator itself by MoveNext, yielding a
    /// frame per step, so groom, bride and the pets are prepared one after another before the first
    /// pair plays and the window is revealed.
    /// </summary>
    private IEnumerator ShowPlayers()
    {
        // 新郎角色信息
        GameMsg_C2S_GetPersonInfo boyMsg = new GameMsg_C2S_GetPersonInfo();
        boyMsg.m_RoleID = m_cardInfo.m_maleRoleId;
        NetworkMgr.SendMsg(boyMsg);

        // 新娘角色信息
        GameMsg_C2S_GetPersonInfo girlMsg = new GameMsg_C2S_GetPersonInfo();
        girlMsg.m_RoleID = m_cardInfo.m_femaleRoleId;
        NetworkMgr.SendMsg(girlMsg);

        m_boyAniList = CoupleAnimationMgr.GetCoupleAnimation(true);
        m_girlAniList = CoupleAnimationMgr.GetCoupleAnimation(false);
        // Lists of different length break the index pairing; the mismatch is only logged and
        // loading continues.
        if (m_boyAniList.Count != m_girlAniList.Count)
        {
            Debug.LogError("WeddingBlessCard_Control couple animation data error");
        }

        // 人物信息准备完毕
        while (!m_boyReady || !m_girlReady)
        {
            yield return null;
        }

        IEnumerator itor = null;
        // A direct cast lets a null RoleStyle reach the null check, but a style of any other type
        // throws here.
        PlayerWorldStyle boyStyle = (PlayerWorldStyle)m_GroomPlayer.RoleStyle;
        if (boyStyle != null)
        {
          
            itor = boyStyle.PrepareCoupleAnimation(true, gameObject, m_boyAniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("Boy PlayerWorldStyle can not be null.");
        }

        // prepare people
        PlayerWorldStyle girlStyle = (PlayerWorldStyle)m_BridePlayer.RoleStyle;
        if (girlStyle != null)
        {
            itor = girlStyle.PrepareCoupleAnimation(false, gameObject, m_girlAniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            Debug.LogError("Girl PlayerWorldStyle can not be null.");
        }

        
        // Create and init pet animation
        if (m_GroomPet != null)
        {
            PetWorldStyle gtStyle = (PetWorldStyle)this.m_GroomPet.PetStyle;
            if (gtStyle != null)
            {
                itor = gtStyle.PrepareCoupleAnimation(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        if (m_BridePet != null)
        {
            PetWorldStyle gtStyle = (PetWorldStyle)this.m_BridePet.PetStyle;
            if (gtStyle != null)
            {
                itor = gtStyle.PrepareCoupleAnimation(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // The first pair plays directly; later pairs come from PlayAinmationEvent and Update.
        PlayAinmation();

        // 显示UI界面
        m_bReadyShow = true;
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(this.UIID);
    }
    
    /// <summary>
    /// 清空数据
    /// </summary>
    private void ClearData()
    {
        // Labels are blanked first so a reused window never shows the previous couple's data while
        // the next one loads.
        m_groomName.text = String.Empty;
        m_brideName.text = String.Empty;
        m_coupleData.text = String.Empty;
        m_marriageData.text = String.Empty;
        m_blessValue.text = String.Empty;
        m_rankValue.text = String.Empty;
        m_intimacyValue.text = String.Empty;
        m_loveDeclaration.text = String.Empty;

        m_cardInfo = null;
        m_boyReady = false;
        m_girlReady = false;
        startWatch = false;
        interval = 2.0f;

        // Both lists are merged so every loaded name is released in one loop; the lists are then
        // dropped, as they are the only record of what was loaded.
        List<string> aniList = new List<string>();
        if (m_boyAniList != null)
        {
            aniList.AddRange(m_boyAniList);
        }

        if (m_girlAniList != null)
        {
            aniList.AddRange(m_girlAniList);
        }

        for (int index = 0; index < aniList.Count; index++)
        {
            AnimationLoader.ReleaseSignleAnimation(aniList[index]);
        }

        m_boyAniList = null;
        m_girlAniList = null;

        if (m_GroomPlayer != null)
        {
            // The field is set to null before DestroyPlayerImmediate runs, so it no longer refers
            // to the player being destroyed.
            PlayerBase player = m_GroomPlayer;
            m_GroomPlayer = null;
            player.DestroyPlayerImmediate();
        }

        if (m_BridePlayer != null)
        {
            PlayerBase player = m_BridePlayer;
            m_BridePlayer = null;
            player.DestroyPlayerImmediate();
        }

        if (m_GroomPet != null)
        {
            Pet pet = m_GroomPet;
            m_GroomPet = null;
            // The pet camera key is passed for whichever pet is torn down first and then reset to
            // 0, so when both pets exist the bride's pet is given key 0.
            pet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;

            pet.DestroyPetSync();
        }

        if (m_BridePet != null)
        {
            Pet pet = m_BridePet;
            m_BridePet = null;
            pet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;

            pet.DestroyPetSync();
        }
    }

    /// <summary>
    /// 开始拍照的回调
    /// </summary>
    private void OnStartPhotoCallback()
    {
        // Hides the chat scroll animation and every listed UI object so they stay out of the
        // photo; OnEndPhotoCallback restores both.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

        for (int i = 0; i < m_HiddenUI.Length; i++)
        {
            m_HiddenUI[i].SetActive(false);
        }
    }

    /// <summary>
    /// 拍摄完成的回调
    /// </summary>
    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

        for (int i = 0; i < m_HiddenUI.Length; i++)
        {
            m_HiddenUI[i].SetActive(true);
        }
    }

    /// <summary>
    /// 获取人物信息后的回调处理
    /// </summary>
    private void OnGetPersonInfoResult(GameMsgBase msg)
    {
        // Every person info reply arrives here, so replies are ignored when no card is loaded or
        // the role id matches neither partner.
        GameMsg_S2C_GetPersonInfoResult pMsg = msg as GameMsg_S2C_GetPersonInfoResult;

        if (m_cardInfo == null || (pMsg.personInfo.m_nRoleId != m_cardInfo.m_maleRoleId
            && pMsg.personInfo.m_nRoleId != m_cardInfo.m_femaleRoleId))
        {
            return;
        }

        if (GetPersonSexType(pMsg.personInfo) == Sex_Type.Male)
        {
            // Started by name with the PersonInfo as argument, so the name-based StopCoroutine
            // calls can cancel it.
            this.StartCoroutine("ShowBoyModel", pMsg.personInfo);
        }
        else
        {
            this.StartCoroutine("ShowGirlModel", pMsg.personInfo);
        }
    }

    /// <summary>
    /// 获取玩家人物信息的性别
    /// </summary>
    private Sex_Type GetPersonSexType(PersonInfo personInfo)
    {
        // Normally the sex comes from m_cSex; a non-zero m_nSmallRoleId overrides it by id.
        // Example: with m_nSmallRoleId 42, a reply for role 42 is Female and goes to
        // ShowGirlModel, and a reply for any other partner id is Male.
        Sex_Type retValue = (Sex_Type)personInfo.m_cSex;
        if (m_cardInfo.m_nSmallRoleId != 0)
        {
            if (personInfo.m_nRoleId == m_cardInfo.m_nSmallRoleId)
            {
                retValue = Sex_Type.Female;
            }
            else
            {
                retValue = Sex_Type.Male;
            }
        }

        return retValue;
    }

    private IEnumerator ShowBoyModel(PersonInfo m_PlayerInfo)
    {
        // m_bIsBoy follows m_cSex == 1, not the role chosen by GetPersonSexType, so the model's
        // sex can differ from the slot it fills.
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = m_PlayerInfo.m_roleName;
        attr.m_bIsBoy = m_PlayerInfo.m_cSex == 1;
        attr.m_nSkinColor = m_PlayerInfo.m_cSkin;
        m_GroomPlayer = PlayerManager.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket,
                                                m_PlayerInfo.m_GenePacket);
        // Physics creation is stepped frame by frame inside this coroutine before the model is
        // moved and given its UI role camera.
        IEnumerator itorUI = m_GroomPlayer.CreatePhysics(false, PhysicsType.Player);
        while (itorUI.MoveNext())
        {
            yield return null;
        }
        m_GroomPlayer.transform.position = m_playerPosition;

        m_GroomPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);

        m_ScrutinizeControl.TargetPlayer = m_GroomPlayer;

        if (m_PlayerInfo.m_PlayerPet != null)
        {
            m_GroomPet = Pet.CreatePetLogic(m_PlayerInfo.m_PlayerPet, m_PlayerInfo.m_nRoleId, false);
            itorUI = m_GroomPet.CreatePetPhysics(true, false);
            while (itorUI.MoveNext())
            {
                yield return null;
            }
            m_GroomPet.transform.position = m_playerPosition;

            // The first pet to finish creates the shared pet camera and binds the pet scrutinize
            // control to it; a later pet only switches to world style.
            if (m_nPetCameraKey == 0)
            {
                m_nPetCameraKey = m_GroomPet.CreateUIPetCamera(m_PetShowRectTL.position, m_PetShowRectBR.position,
                    m_ShowCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);

                m_PetScrutinizeControl.InitControl(m_GroomPet, m_nPetCameraKey);
            }
            else
            {
                m_GroomPet.CurrentStyle = PlayerStyleType.World;
            }
        }

        // Setting the flag releases the wait loop in ShowPlayers on its next frame.
        m_boyReady = true;
        ResetRoleSize(m_GroomPlayer, Sex_Type.Male);
    }

    private IEnumerator ShowGirlModel(PersonInfo info)
    {
        // Builds the bride like ShowBoyModel, but without a role camera or scrutinize target;
        // instead her style is set to World and her whole hierarchy moves to the Player_UI layer.
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = info.m_roleName;
        attr.m_bIsBoy = info.m_cSex == 1;
        attr.m_nSkinColor = info.m_cSkin;
        m_BridePlayer = PlayerManager.CreateLogic(attr, true, info.m_ItemPacket,
                                                    info.m_GenePacket);

        IEnumerator itorUI = m_BridePlayer.CreatePhysics(false, PhysicsType.Player);
        while (itorUI.MoveNext())
        {
            yield return null;
        }

        m_BridePlayer.transform.position = m_playerPosition;
        m_BridePlayer.CurrentStyle = PlayerStyleType.World;

        //设置渲染层次
        CommonFunc.SetLayer(m_BridePlayer.gameObject, GameLayer.Player_UI, true);

        if (info.m_PlayerPet != null)
        {
            m_BridePet = Pet.CreatePetLogic(info.m_PlayerPet, info.m_nRoleId, false);
            itorUI = m_BridePet.CreatePetPhysics(true, false);
            while (itorUI.MoveNext())
            {
                yield return null;
            }

            m_BridePet.transform.position = m_playerPosition;

            if (m_nPetCameraKey == 0)
            {
                m_nPetCameraKey = m_BridePet.CreateUIPetCamera(m_PetShowRectTL.position, m_PetShowRectBR.position,
                    m_ShowCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);

                m_PetScrutinizeControl.InitControl(m_BridePet, m_nPetCameraKey);
            }
            else
            {
                m_BridePet.CurrentStyle = PlayerStyleType.World;
            }
        }

        m_girlReady = true;
        ResetRoleSize(m_BridePlayer, Sex_Type.Female);
    }

    private void PlayAinmation()
    {
        // One random index picks a paired entry from both lists so groom and bride play matching
        // halves; the range comes from the bride's list count, e.g. 4 entries give an index from 0
        // to 3. An empty name skips that partner.
        int maxIndex = m_girlAniList.Count;
        int index = UnityEngine.Random.Range(0, maxIndex);

        string aniName = m_boyAniList[index];
        if (!string.IsNullOrEmpty(aniName))
        {
            PlayerWorldStyle boyStyle = (PlayerWorldStyle)m_GroomPlayer.RoleStyle;
            if (boyStyle != null)
            {
                boyStyle.PlaySingleAnimation(aniName);
            }
        }
        aniName = m_girlAniList[index];
        if (!string.IsNullOrEmpty(aniName))
        {
            PlayerWorldStyle girlStyle = (PlayerWorldStyle)m_BridePlayer.RoleStyle;
            if (girlStyle != null)
            {
                girlStyle.PlaySingleAnimation(aniName);
            }
        }

        // Both pets share a second random index, so they play the same couple animation.
        index = UnityEngine.Random.Range(0, m_nCouplePetAniCount);
        if (m_GroomPet != null)
        {
            PetWorldStyle gtStyle = (PetWorldStyle)this.m_GroomPet.PetStyle;
            if (gtStyle != null)
            {
                gtStyle.PlayCoupleAnimation(index);
            }
        }

        if (m_BridePet != null)
        {
            PetWorldStyle gtStyle = (PetWorldStyle)this.m_BridePet.PetStyle;
            if (gtStyle != null)
            {
                gtStyle.PlayCoupleAnimation(index);
            }
        }
    }

    /// <summary>
    /// Restarting the two-second countdown here makes Update play the next pair two seconds after
    /// this event fires.
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        interval = 2.0f;
        startWatch = true;
    }

    private void ResetRoleSize(PlayerBase player, Sex_Type sexType)
    {
        // The groom is drawn at 1.058 times normal size while the bride keeps scale 1.
        Vector3 scale = Vector3.one;
        if (sexType == Sex_Type.Male)
        {
            scale = Vector3.one * 1.058f;
        }

        player.transform.localScale = scale;
    }
}
