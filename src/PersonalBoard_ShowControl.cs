/*
 * Builds a preview of the local player, their partner and their equipped pets for a personal
 * board, and switches it between a full-body view with repeating couple animations and a two-pane
 * face view. ShowPlayer(true) either asks the server for the partner's info and waits for the
 * reply in OnGetPersonInfoResult, or calls ShowPlayers straight away with a fresh PersonInfo.
 * ShowPlayers loads the avatars and clips and then opens the body camera. ShowAllBody and
 * ShowFaceOnly start RevertPlayer or TakeOffPlayer, and both wait until m_bCreating is cleared
 * before swapping cameras. ShowPlayer(false) calls ClearData, which releases every avatar, pet and
 * clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Wedding;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// Avatar loading runs on MainCoroutine.mainCoroutine, while the view-switch coroutines are started
/// by name on this component. The StopCoroutine calls here therefore stop only TakeOffPlayer and
/// RevertPlayer, never a load in progress.
/// </summary>
public class PersonalBoard_ShowControl : NetMonoBehaviour
{
    /// <summary>
    /// None means no view has been chosen yet, so ShowPlayers opens the body view when loading
    /// ends. ShowLoading also reads this value to pick between the centre spinner and the left and
    /// right spinners.
    /// </summary>
    private enum ShowType
    {
        None,
        Body,
        Face,
    }
    /// <summary>
    /// This top-left and bottom-right pair gives, by world position, the corners passed to the
    /// player's UI camera. The pet, left and right pairs below do the same for the pet view and the
    /// two face panes.
    /// </summary>
    [SerializeField]
    private Transform m_TransPlayerTL;
    [SerializeField]
    private Transform m_TransPlayerBR;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControlPlayer;

    [SerializeField]
    private Transform m_TransPetTL;
    [SerializeField]
    private Transform m_TransPetBR;

    [SerializeField]
    private PetScrutinizeControl m_ScrutinizeControlPet;

    [SerializeField]
    private Transform m_TransLeftTL;
    [SerializeField]
    private Transform m_TransLeftBR;

    [SerializeField]
    private Transform m_TransRightTL;
    [SerializeField]
    private Transform m_TransRightBR;

    /// <summary>
    /// This camera is handed to every camera-creation call on the avatars and pets.
    /// </summary>
    [SerializeField]
    private Camera m_Camera;

    /// <summary>
    /// The centre spinner covers the body view, and the _L and _R spinners cover the two face
    /// panes.
    /// </summary>
    [SerializeField]
    private UISprite m_SpriteLoading;
    [SerializeField]
    private UISprite m_SpriteLoading_L;
    [SerializeField]
    private UISprite m_SpriteLoading_R;

    private ShowType m_eShowType = ShowType.None;

    //是否初始化形象 包括加载人物和宠物
    private bool m_bInitAvatar;
    //是否正在加载人物和宠物
    private bool m_bCreating;
    //是否需要显示
    private bool m_bNeedToShow;

    //是否显示的是全身图
    private bool m_bShowBody;

    //是否创建了主角
    private bool m_bCreateMainPlayer;

    //玩家的替身逻辑
    private PlayerBase m_MainPlayer;
    //伴侣的替身逻辑
    private PlayerBase m_CouplePlayer;

    //替身宠物照相机的Key
    private int m_nPetCameraKey;
    //玩家的替身宠物逻辑
    private Pet m_MainPet;
    //伴侣的替身宠物逻辑
    private Pet m_CouplePet;
    
    /// <summary>
    /// Avatars are parked at this point, and each pet is placed at its owner's position.
    /// DestoryBodyCamera moves the partner to x = -15000, and DestoryFaceCamera brings them back
    /// here.
    /// </summary>
    private Vector3 m_VecPlayerPosition = new Vector3(-10000, 0, 0);

    //是否要开始播放情侣动作
    private bool m_bStartPlayBodyAni = false;
    //播放情侣动作的间隔
    private float m_nInterval = 2.0f;

    //人物脸部动作的文件名
    private string m_strBoyFaceAniName = "R_POSE01";
    /// <summary>
    /// PrepareFaceAnimation chooses between these two face clips with GetPlayerSexType, not with
    /// the avatar's own IsBoy flag. ClearAnimation releases both clips.
    /// </summary>
    private string m_strGirlFaceAniName = "L_POSE01";

    //男生情侣身体动作的动作文件名
    private List<string> m_ListBoyAniName = new List<string>();
    //女生情侣身体动作的动作文件名
    private List<string> m_ListGirlAniName = new List<string>();
    //玩家正在播放动作的数量
    private int m_nPlayerAniCount = 0;
    //宠物正在播放动作的数量
    private int m_nPetAniCount = 0;

    /// <summary>
    /// Showing resets the state, raises m_bCreating so that any view switch waits for loading, and
    /// loads the avatars. Hiding tears everything down through ClearData.
    /// </summary>
    public void ShowPlayer(bool show)
    {
        // The reply handler and CreateBodyCamera both check this flag, so a reply or load that
        // finishes after a hide does nothing.
        m_bNeedToShow = show;
        if (show)
        {
            // The flag is raised before loading so that ShowAllBody and ShowFaceOnly are accepted
            // at once; their coroutines then wait on m_bCreating.
            m_bInitAvatar = true;
            m_bCreating = true;
            // Resetting the view to None lets ShowPlayers open the body view at the end, unless a
            // view is requested while loading is still running.
            m_eShowType = ShowType.None;
            ShowLoading();

            // Both checks are needed because the reply handler compares the reply with
            // m_MyCoupleInfo.m_CoupleRoleId.
            if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
            {
                GameMsg_C2S_GetPersonInfo tempMsg = new GameMsg_C2S_GetPersonInfo();
                tempMsg.m_RoleID = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;

                NetworkMgr.SendMsg(tempMsg);
            }
            else
            {
                // With no partner, ShowPlayers gets this fresh PersonInfo and skips the partner
                // steps whenever its m_nRoleId is 0.
                PersonInfo tempInfo = new PersonInfo();
                MainCoroutine.mainCoroutine.StartCoroutine(ShowPlayers(tempInfo));
            }
        }
        else
        {
            ClearData();
        }
    }

    //全身查看
    public void ShowAllBody()
    {
        // Calls made before ShowPlayer(true), or after a hide, are ignored.
        if (m_bInitAvatar)
        {
            m_eShowType = ShowType.Body;
            ShowLoading();

            // Both switch coroutines are stopped before one is started, so two switches never run
            // at once. If a TakeOffPlayer is cut short, some parts may already be unloaded, and
            // RevertPlayer restores them.
            StopCoroutine("TakeOffPlayer");
            StopCoroutine("RevertPlayer");

            // When the body camera is already up, nothing is rebuilt; only the spinner state is
            // refreshed.
            if (!m_bShowBody)
            {
                StartCoroutine("RevertPlayer");
            }
        }
    }

    //表情查看
    public void ShowFaceOnly()
    {
        // Unlike ShowAllBody, this always restarts TakeOffPlayer, even when the face view is
        // already showing.
        if (m_bInitAvatar)
        {
            m_eShowType = ShowType.Face;
            ShowLoading();

            StopCoroutine("RevertPlayer");
            StopCoroutine("TakeOffPlayer");

            StartCoroutine("TakeOffPlayer");
        }
    }

    private void Start()
    {
        // The reply handler is registered once here and stays registered for the component's
        // lifetime.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PERSON_BOARD_INFO_RESULT, OnGetPersonInfoResult);
    }

    /// <summary>
    /// This timer is armed by PlayAinmationEvent. At 0.5 s per frame, the value goes 2.0, 1.5, 1.0,
    /// 0.5, 0.0 and then -0.5, so a new random couple clip starts on the fifth frame. The value is
    /// then reset and the flag cleared, so each event starts only one clip.
    /// </summary>
    private void Update()
    {
        if (m_bStartPlayBodyAni)
        {
            m_nInterval -= Time.deltaTime;
            if (m_nInterval < 0)
            {
                m_nInterval = 2.0f;
                m_bStartPlayBodyAni = false;
                PlayCoupleBodyAnimation(true);
            }
        }
    }

    /// <summary>
    /// Replies arriving while hidden are dropped, and so are replies for any role other than the
    /// current partner.
    /// </summary>
    private void OnGetPersonInfoResult(GameMsgBase msg)
    {
        if (m_bNeedToShow)
        {
            GameMsg_S2C_GetPersonInfoResult tempMsg = msg as GameMsg_S2C_GetPersonInfoResult;
            if (tempMsg.personInfo.m_nRoleId == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(ShowPlayers(tempMsg.personInfo));
            }
        }
    }

    //创建全身图照相机
    private void CreateBodyCamera()
    {
        // Nothing happens without a main player, or after a hide.
        if (m_bNeedToShow && m_MainPlayer != null)
        {
            m_MainPlayer.CreateUIRoleCamera(m_TransPlayerTL.position, m_TransPlayerBR.position, m_Camera, GameLayer.Player_UI_Secnod);
            m_ScrutinizeControlPlayer.TargetPlayer = m_MainPlayer;
            // m_bShowBody must be set before PlayCoupleBodyAnimation below, which plays nothing
            // unless this flag is true.
            m_bShowBody = true;

            // With a partner, the face clip stops and a random body clip starts.
            if (CoupleData.m_HasCouple)
            {
                PlayCoupleFaceAnimation(false);
                PlayCoupleBodyAnimation(true);
            }

            // The pet camera goes to the main player's pet, or to the partner's pet only when the
            // main player has none. The key it returns is kept so the camera can be destroyed
            // later.
            if (m_MainPet != null)
            {
                m_nPetCameraKey = m_MainPet.CreateUIPetCamera(m_TransPetTL.position, m_TransPetBR.position, m_Camera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                m_ScrutinizeControlPet.InitControl(m_MainPet, m_nPetCameraKey);
            }
            else if (m_CouplePet != null)
            {
                m_nPetCameraKey = m_CouplePet.CreateUIPetCamera(m_TransPetTL.position, m_TransPetBR.position, m_Camera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                m_ScrutinizeControlPet.InitControl(m_CouplePet, m_nPetCameraKey);
            }
        }
    }

    //销毁全身图照相机
    private void DestoryBodyCamera()
    {
        // The flag is cleared first so that PlayAinmationEvent and PlayCoupleBodyAnimation stop
        // scheduling body clips.
        m_bShowBody = false;
        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_ScrutinizeControlPlayer.TargetPlayer = null;
        }

        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.transform.position = new Vector3(-15000, 0, 0);
        }

        // This picks the same pet that CreateBodyCamera chose, and resets the key to 0.
        if (m_MainPet != null)
        {
            m_MainPet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            m_ScrutinizeControlPet.ClearControl();
        }
        else if (m_CouplePet != null)
        {
            m_CouplePet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            m_ScrutinizeControlPet.ClearControl();
        }
    }

    //创建面部图照相机 双人合照模式
    private void CreateFaceCamera()
    {
        // Without a partner, no face camera is created at all.
        if (m_bNeedToShow && m_CouplePlayer != null)
        {
            m_bShowBody = false;
            if (m_MainPlayer != null)
            {
                Sex_Type tempMainSex = GetPlayerSexType(m_MainPlayer);

                // A male main player goes into the right pane and the partner into the left; for a
                // female main player this is swapped, so the male side is always on the right. The
                // sex comes from GetPlayerSexType. The last argument is true only for the main
                // player.
                if (tempMainSex == Sex_Type.Male)
                {
                    m_MainPlayer.CreateUICoupleFaceCamera(m_TransRightTL.position, m_TransRightBR.position, m_Camera, 1, true);
                    m_CouplePlayer.CreateUICoupleFaceCamera(m_TransLeftTL.position, m_TransLeftBR.position, m_Camera, -1, false);
                }
                else if (tempMainSex == Sex_Type.Female)
                {
                    m_MainPlayer.CreateUICoupleFaceCamera(m_TransLeftTL.position, m_TransLeftBR.position, m_Camera, -1, true);
                    m_CouplePlayer.CreateUICoupleFaceCamera(m_TransRightTL.position, m_TransRightBR.position, m_Camera, 1, false);
                }
            }

            // The body clip is stopped before the face clip starts.
            PlayCoupleBodyAnimation(false);
            PlayCoupleFaceAnimation(true);
        }
    }

    //销毁面部图照相机
    private void DestoryFaceCamera()
    {
        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUICoupleFaceCamera();
        }
        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.DestroyUICoupleFaceCamera();
            // Returns the partner from x = -15000 to the shared parking position.
            m_CouplePlayer.transform.position = m_VecPlayerPosition;
        }
    }

    /// <summary>
    /// The flags are cleared before ShowLoading is called, so with m_bCreating false all three
    /// spinners are hidden.
    /// </summary>
    private void ClearData()
    {
        m_bShowBody = false;
        m_bInitAvatar = false;
        m_bCreating = false;
        m_eShowType = ShowType.None;
        ShowLoading();

        m_nInterval = 2.0f;
        m_bStartPlayBodyAni = false;

        ClearAnimation();

        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_MainPlayer.IsToShow = false;
            // The field is set to null before the destroy coroutine starts. Loaders still running
            // see null at their checks and stop. m_bCreateMainPlayer is reset so that the next
            // show builds the main player again.
            PlayerBase tempBase = m_MainPlayer;
            m_MainPlayer = null;
            MainCoroutine.mainCoroutine.StartCoroutine(tempBase.DestroyPlayer());
            m_bCreateMainPlayer = false;
        }

        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.DestroyUIRoleCamera();
            m_CouplePlayer.IsToShow = false;
            PlayerBase tempBase = m_CouplePlayer;
            m_CouplePlayer = null;
            MainCoroutine.mainCoroutine.StartCoroutine(tempBase.DestroyPlayer());
        }

        // Each pet's camera is destroyed with the shared key, and the key is reset to 0.
        if (m_MainPet != null)
        {
            m_MainPet.DestroyUIPetCamera(m_nPetCameraKey);
            m_MainPet.IsToShow = false;
            m_nPetCameraKey = 0;
            Pet tempPet = m_MainPet;
            m_MainPet = null;
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }

        if (m_CouplePet != null)
        {
            m_CouplePet.DestroyUIPetCamera(m_nPetCameraKey);
            m_CouplePet.IsToShow = false;
            m_nPetCameraKey = 0;
            Pet tempPet = m_CouplePet;
            m_CouplePet = null;
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
    }

    /// <summary>
    /// Releases both face clips and every body clip name currently in the two lists. m_nPetAniCount
    /// must be back at 0 for PrepareCouplePetAnimation to take the first pet's count on the next
    /// show.
    /// </summary>
    private void ClearAnimation()
    {
        AnimationLoader.ReleaseSignleAnimation(m_strBoyFaceAniName);
        AnimationLoader.ReleaseSignleAnimation(m_strGirlFaceAniName);

        for (int i = 0; i < m_ListBoyAniName.Count; i++)
        {
            AnimationLoader.ReleaseSignleAnimation(m_ListBoyAniName[i]);
        }
        for (int i = 0; i < m_ListGirlAniName.Count; i++)
        {
            AnimationLoader.ReleaseSignleAnimation(m_ListGirlAniName[i]);
        }

        m_nPlayerAniCount = 0;
        m_nPetAniCount = 0;
    }

    /// <summary>
    /// Waits for loading to finish, removes the body camera, and then unloads five part slots on
    /// each avatar in a fixed order: left hand, right hand, shoulders, wing and hip. Each inner
    /// iterator is stepped by hand with MoveNext. Whatever the inner iterator yields is dropped, so
    /// each step just waits one frame. The face camera opens last.
    /// </summary>
    private IEnumerator TakeOffPlayer()
    {
        while (m_bCreating)
        {
            yield return null;
        }

        DestoryBodyCamera();

        IEnumerator itor = null;

        if (m_MainPlayer != null)
        {
            itor = m_MainPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_MainPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_MainPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_MainPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_MainPlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
            while (itor.MoveNext()) yield return null;
        }

        if (m_CouplePlayer != null)
        {
            itor = m_CouplePlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_CouplePlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_CouplePlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_CouplePlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
            while (itor.MoveNext()) yield return null;
            itor = m_CouplePlayer.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
            while (itor.MoveNext()) yield return null;
        }

        CreateFaceCamera();
    }

    /// <summary>
    /// This is the reverse of TakeOffPlayer: it waits for loading, removes the face cameras,
    /// restores each avatar's body with RevertBodyAsync, and then opens the body camera.
    /// </summary>
    private IEnumerator RevertPlayer()
    {
        while (m_bCreating)
        {
            yield return null;
        }
        
        DestoryFaceCamera();

        IEnumerator itor = null;

        if (m_MainPlayer != null)
        {
            itor = m_MainPlayer.RevertBodyAsync(false);
            while (itor.MoveNext()) yield return null;
        }

        if (m_CouplePlayer != null)
        {
            itor = m_CouplePlayer.RevertBodyAsync(false);
            while (itor.MoveNext()) yield return null;
        }

        CreateBodyCamera();
    }

    private IEnumerator ShowPlayers(PersonInfo coupleInfo)
    {
        IEnumerator itor = null;

        // The main player is built only once per show; ClearData resets m_bCreateMainPlayer.
        if (!m_bCreateMainPlayer)
        {
            itor = ShowMainPlayer();
            while (itor.MoveNext()) yield return null;
            // A hide while it loaded (ClearData) has ended this show already.
            if (m_MainPlayer == null)
            {
                yield break;
            }
            m_bCreateMainPlayer = true;
        }

        // Partner, clip and pet-animation setup is skipped when there is no partner info or its
        // role id is 0. In that case only the main player and its pet are shown.
        if (coupleInfo != null && coupleInfo.m_nRoleId != 0)
        {
            itor = ShowCouplePlayer(coupleInfo);
            while (itor.MoveNext()) yield return null;

            // GetCoupleBodyAniName must run before PrepareBodyAnimation, because it fills the clip
            // lists that PrepareBodyAnimation reads.
            GetCoupleBodyAniName();

            itor = PrepareBodyAnimation(m_MainPlayer);
            while (itor.MoveNext()) yield return null;
            itor = PrepareBodyAnimation(m_CouplePlayer);
            while (itor.MoveNext()) yield return null;

            itor = PrepareFaceAnimation(m_MainPlayer);
            while (itor.MoveNext()) yield return null;
            itor = PrepareFaceAnimation(m_CouplePlayer);
            while (itor.MoveNext()) yield return null;

            // Pet couple animations are prepared only when both avatars have a pet.
            if (m_MainPet != null && m_CouplePet != null)
            {
                itor = PrepareCouplePetAnimation(m_MainPet, m_MainPlayer);
                while (itor.MoveNext()) yield return null;
                itor = PrepareCouplePetAnimation(m_CouplePet, m_CouplePlayer);
                while (itor.MoveNext()) yield return null;
            }
        }

        // If a view was requested during loading, its waiting coroutine opens the camera instead.
        if (m_eShowType == ShowType.None)
        {
            m_eShowType = ShowType.Body;
            CreateBodyCamera();
        }

        // Clearing m_bCreating releases any waiting TakeOffPlayer or RevertPlayer, and ShowLoading
        // then hides the spinners.
        m_bCreating = false;
        ShowLoading();
    }

    //显示主角
    private IEnumerator ShowMainPlayer()
    {
        // The main player's logic and dress are copied, given physics, stripped of any vehicle,
        // parked, and moved to layer Player_UI_Secnod, which is the same layer passed to
        // CreateUIRoleCamera. ClearData may set the field to null between steps, hence the
        // repeated checks.
        m_MainPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
        IEnumerator itor = m_MainPlayer.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext())
            yield return null;

        // As for the partner: ClearData may have let the avatar go while it loaded.
        if (m_MainPlayer == null)
            yield break;

        itor = m_MainPlayer.UnloadVehicleAsync(false);
        while (itor.MoveNext())
            yield return null;

        if (m_MainPlayer == null)
            yield break;

        m_MainPlayer.transform.position = m_VecPlayerPosition;
        m_MainPlayer.CurrentStyle = PlayerStyleType.World;
        CommonFunc.SetLayer(m_MainPlayer.gameObject, GameLayer.Player_UI_Secnod, true, GameLayer.NONE);

        ResetRoleSize(m_MainPlayer);

        // The pet is looked up by role id, and its logic is built with CopyPetLogic.
        Pet tempPet = PetData.GetPlayerEquipedPet(m_MainPlayer.RoleAttr.RoleID);
        if (tempPet != null)
        {
            m_MainPet = Pet.CopyPetLogic(tempPet);
            if (m_MainPet != null)
            {
                itor = m_MainPet.CreatePetPhysics(true, false);
                while (itor.MoveNext()) yield return null;
                if (m_MainPlayer == null)
                    yield break;
                m_MainPet.SetPetPosition(m_MainPlayer.transform.position);
            }
        }
    }

    //显示情侣
    private IEnumerator ShowCouplePlayer(PersonInfo coupleInfo)
    {
        // 开始创建情侣逻辑数据
        BriefAttr tempAttr = new BriefAttr();
        tempAttr.m_strRoleName = coupleInfo.m_roleName;
        // A sex byte of 1 marks a boy; any other value is treated as a girl.
        tempAttr.m_bIsBoy = coupleInfo.m_cSex == 1;
        tempAttr.m_nSkinColor = coupleInfo.m_cSkin;
        tempAttr.m_nRoleID = coupleInfo.m_nRoleId;
        
        // The partner is built from the item and gene packets in the server reply.
        m_CouplePlayer = PlayerManager.CreateLogic(tempAttr, true, coupleInfo.m_ItemPacket, coupleInfo.m_GenePacket, false);
        IEnumerator itor = m_CouplePlayer.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext())
            yield return null;

        // This handles a ClearData that ran while the partner's physics were loading.
        if (m_CouplePlayer != null)
        {
            m_CouplePlayer.transform.position = m_VecPlayerPosition;
            m_CouplePlayer.CurrentStyle = PlayerStyleType.World;
            CommonFunc.SetLayer(m_CouplePlayer.gameObject, GameLayer.Player_UI_Secnod, true, GameLayer.NONE);

            ResetRoleSize(m_CouplePlayer);

            Pet tempPet = PetData.GetPlayerEquipedPet(m_CouplePlayer.RoleAttr.RoleID);
            if (tempPet != null)
            {
                m_CouplePet = Pet.CopyPetLogic(tempPet);
                if (m_CouplePet != null)
                {
                    itor = m_CouplePet.CreatePetPhysics(true, false);
                    while (itor.MoveNext()) yield return null;
                    if (m_CouplePlayer == null)
                        yield break;
                    m_CouplePet.SetPetPosition(m_CouplePlayer.transform.position);
                    m_CouplePet.CurrentStyle = PlayerStyleType.World;
                }
            }
        }
    }

    //预备面部表情动作
    private IEnumerator PrepareFaceAnimation(PlayerBase player)
    {
        // Avatars whose GetPlayerSexType is not Male get the girl clip. An avatar whose style is
        // not PlayerWorldStyle is logged and skipped; both loaders set PlayerStyleType.World
        // beforehand.
        if (player != null)
        {
            string tempAniName = string.Empty;
            Sex_Type tempSexType = GetPlayerSexType(player);

            if (tempSexType == Sex_Type.Male)
            {
                tempAniName = m_strBoyFaceAniName;
            }
            else
            {
                tempAniName = m_strGirlFaceAniName;
            }

            PlayerWorldStyle tempStyle = player.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                IEnumerator itor = tempStyle.PrepareCoupleAnimation(tempAniName);
                while (itor.MoveNext()) yield return null;
            }
            else
            {
                Debug.LogError("PlayerWorldStyle can not be null.");
            }
        }
    }

    //播放情侣脸部表情动作
    private void PlayCoupleFaceAnimation(bool play)
    {
        // Turns the face clip on or off for whichever avatars exist.
        if (m_MainPlayer != null)
        {
            PlayerWorldStyle tempMainStyle = m_MainPlayer.RoleStyle as PlayerWorldStyle;
            if (tempMainStyle != null)
            {
                tempMainStyle.PlayCoupleFaceAni(play);
            }
        }

        if (m_CouplePlayer != null)
        {
            PlayerWorldStyle tempCoupleStyle = m_CouplePlayer.RoleStyle as PlayerWorldStyle;
            if (tempCoupleStyle != null)
            {
                tempCoupleStyle.PlayCoupleFaceAni(play);
            }
        }
    }

    //预备身体动作
    private IEnumerator PrepareBodyAnimation(PlayerBase player)
    {
        // Passes the whole clip list for the avatar's side, along with this component's
        // gameObject. PlayAinmationEvent takes a Unity AnimationEvent and is what arms the replay
        // timer in Update.
        if (player != null)
        {
            List<string> tempAniName = new List<string>();
            Sex_Type tempSexType = GetPlayerSexType(player);

            if (tempSexType == Sex_Type.Male)
            {
                tempAniName = m_ListBoyAniName;
            }
            else
            {
                tempAniName = m_ListGirlAniName;
            }

            PlayerWorldStyle tempStyle = player.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                bool isBoy = tempSexType == Sex_Type.Male ? true : false;
                IEnumerator itor = tempStyle.PrepareCoupleAnimation(isBoy, gameObject, tempAniName);
                while (itor.MoveNext()) yield return null;
            }
            else
            {
                Debug.LogError("PlayerWorldStyle can not be null.");
            }
        }
    }

    //获取情侣动作文件名
    private void GetCoupleBodyAniName()
    {
        // The playable count is the length of the shorter list, so one index is valid in both. For
        // example, 5 boy clips and 3 girl clips give 3, and only indices 0 to 2 are used.
        m_ListBoyAniName = CoupleAnimationMgr.GetCoupleAnimation(true);
        m_ListGirlAniName = CoupleAnimationMgr.GetCoupleAnimation(false);

        m_nPlayerAniCount = m_ListBoyAniName.Count;

        if (m_nPlayerAniCount > m_ListGirlAniName.Count)
        {
            m_nPlayerAniCount = m_ListGirlAniName.Count;
        }
    }

    //播放情侣身体动作
    private void PlayCoupleBodyAnimation(bool play)
    {
        // Random.Range on ints excludes the upper bound, so a count of 3 yields 0, 1 or 2. Both
        // avatars use the same index and each plays the clip for its side, so the pair stay
        // matched. The pets get their own shared index, but only when both pets exist and have
        // clips.
        if (play && m_bShowBody)
        {
            int tempRandomIndex = Random.Range(0, m_nPlayerAniCount);
            string tempBoyAniName = m_ListBoyAniName[tempRandomIndex];
            string tempGirlAniName = m_ListGirlAniName[tempRandomIndex];

            PlayAnimation(m_MainPlayer, tempBoyAniName, tempGirlAniName);
            PlayAnimation(m_CouplePlayer, tempBoyAniName, tempGirlAniName);

            if (m_MainPet != null && m_CouplePet != null && m_nPetAniCount > 0)
            {
                tempRandomIndex = Random.Range(0, m_nPetAniCount);

                PetWorldStyle tempStyle = m_MainPet.PetStyle as PetWorldStyle;
                if (tempStyle != null)
                {
                    tempStyle.PlayCoupleAnimation(tempRandomIndex);
                }
                tempStyle = m_CouplePet.PetStyle as PetWorldStyle;
                if (tempStyle != null)
                {
                    tempStyle.PlayCoupleAnimation(tempRandomIndex);
                }
            }
        }
    }

    /// <summary>
    /// A missing avatar stops the replay loop and resets the timer.
    /// </summary>
    private void PlayAnimation(PlayerBase player, string boyAni, string girlAni)
    {
        if (player != null)
        {
            Sex_Type tempSexType = GetPlayerSexType(player);
            PlayerWorldStyle tempStyle = player.RoleStyle as PlayerWorldStyle;
            if (tempStyle != null)
            {
                if (tempSexType == Sex_Type.Male)
                {
                    tempStyle.PlaySingleAnimation(boyAni);
                }
                else
                {
                    tempStyle.PlaySingleAnimation(girlAni);
                }
            }
        }
        else
        {
            m_nInterval = 2.0f;
            m_bStartPlayBodyAni = false;
        }
    }

    //预备宠物情侣动作
    private IEnumerator PrepareCouplePetAnimation(Pet playerPet, PlayerBase player)
    {
        // The side comes from the owner and defaults to boy when there is no owner. The clip list
        // is read from a comma-separated string.
        if (playerPet != null)
        {
            Sex_Type tempSexType = Sex_Type.Male;
            bool isBoy = true;
            if (player != null)
            {
                tempSexType = GetPlayerSexType(player);
                isBoy = tempSexType == Sex_Type.Male ? true : false;
            }

            PetWorldStyle tempStyle = playerPet.PetStyle as PetWorldStyle;
            if (tempStyle != null && tempStyle.OwnerPetAniInfo != null)
            {
                string[] tempStrArray = null;
                if (isBoy)
                {
                    tempStrArray = tempStyle.OwnerPetAniInfo.m_strCoupleBoyAni.Split(',');
                }
                else
                {
                    tempStrArray = tempStyle.OwnerPetAniInfo.m_strCoupleGirlAni.Split(',');
                }

                // This keeps the smallest count across pets. The first pet with 4 clips sets 4; a
                // second pet with 3 lowers it to 3, while one with 6 leaves it at 4. One index is
                // therefore valid for both pets.
                if (m_nPetAniCount == 0 || m_nPetAniCount >= tempStrArray.Length)
                {
                    m_nPetAniCount = tempStrArray.Length;
                }

                IEnumerator itor = tempStyle.PrepareCoupleAnimation(isBoy);
                while (itor.MoveNext()) yield return null;
            }
        }
    }

    /// <summary>
    /// Avatars on the Male side are scaled by 1.058 and all others by 1. Setting the scale outright
    /// replaces any earlier scale.
    /// </summary>
    private void ResetRoleSize(PlayerBase player)
    {
        Sex_Type tempSexType = GetPlayerSexType(player);
        Vector3 tempNormalScale = Vector3.one;

        if (tempSexType == Sex_Type.Male)
        {
            tempNormalScale = Vector3.one * 1.058f;
        }

        player.transform.localScale = tempNormalScale;
    }

    /// <summary>
    /// Starts from IsBoy. When a couple exists and m_nSmallRoleId is non-zero, the avatar with that
    /// role id is Female and every other avatar is Male, overriding IsBoy. The two avatars
    /// therefore take opposite sides even when their IsBoy flags match.
    /// </summary>
    private Sex_Type GetPlayerSexType(PlayerBase player)
    {
        Sex_Type tempSexType = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        if (CoupleData.m_HasCouple)
        {
            CoupleInfo tempCoupleInfo = CoupleData.m_MyCoupleInfo;
            if (tempCoupleInfo != null && tempCoupleInfo.m_nSmallRoleId != 0)
            {
                if (tempCoupleInfo.m_nSmallRoleId == player.RoleAttr.RoleID)
                {
                    tempSexType = Sex_Type.Female;
                }
                else
                {
                    tempSexType = Sex_Type.Male;
                }
            }
        }

        return tempSexType;
    }

    /// <summary>
    /// Only in the body view, each event rearms the 2-second timer that Update uses to start the
    /// next couple clip.
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        if (m_bShowBody)
        {
            m_nInterval = 2.0f;
            m_bStartPlayBodyAni = true;
        }
    }

    /// <summary>
    /// While loading, the None and Body views show only the centre spinner, and the Face view shows
    /// only the left and right spinners. Otherwise all three are hidden. Sprites that are not
    /// assigned are skipped.
    /// </summary>
    private void ShowLoading()
    {
        if (m_bCreating)
        {
            if (m_eShowType == ShowType.None || m_eShowType == ShowType.Body)
            {
                if (m_SpriteLoading != null)
                {
                    m_SpriteLoading.gameObject.SetActive(true);
                }
                if (m_SpriteLoading_L != null)
                {
                    m_SpriteLoading_L.gameObject.SetActive(false);
                }
                if (m_SpriteLoading_R != null)
                {
                    m_SpriteLoading_R.gameObject.SetActive(false);
                }
            }
            else if (m_eShowType == ShowType.Face)
            {
                if (m_SpriteLoading != null)
                {
                    m_SpriteLoading.gameObject.SetActive(false);
                }
                if (m_SpriteLoading_L != null)
                {
                    m_SpriteLoading_L.gameObject.SetActive(true);
                }
                if (m_SpriteLoading_R != null)
                {
                    m_SpriteLoading_R.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (m_SpriteLoading != null)
            {
                m_SpriteLoading.gameObject.SetActive(false);
            }
            if (m_SpriteLoading_L != null)
            {
                m_SpriteLoading_L.gameObject.SetActive(false);
            }
            if (m_SpriteLoading_R != null)
            {
                m_SpriteLoading_R.gameObject.SetActive(false);
            }
        }
    }
}
