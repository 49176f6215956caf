/*
 * Runs the detail view of one ranking: it lists ranked entries page by page, reports the viewer's
 * own rank, and shows 3D models of the selected entry's players and pets. InitRankingDetail clears
 * old state, attaches the row and column-title prefabs for the ranking type, and prepares the
 * grid. RequestRankingDetailDatas sends a page request, and OnGetRankingDatasSuc (registered in
 * Start) stores the reply in RankingData, refreshes the grid and sets the own-rank label.
 * ShowPlayers starts the ShowNewPlayer coroutine, which destroys the previous models, builds one
 * player (single) or two (couple) and then their pets, and attaches UI cameras. Only one
 * ShowNewPlayer runs at a time: a selection made during a run is kept as pending and shown when
 * the run ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Ranking;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Rank;

public class UIRankingDetailControl : NetMonoBehaviour
{
    /// <summary>
    /// m_TypeIds, m_ColTitlePrefabs and m_ItemPrefabs are parallel lists matched by index. Awake
    /// zips them into s_DetailPrefabsDic only when all three have the same count; otherwise the
    /// dictionary stays empty and AttachPrefabs finds no group for any type.
    /// </summary>
    [SerializeField]
    private List<byte> m_TypeIds = new List<byte>();
    [SerializeField]
    private List<GameObject> m_ColTitlePrefabs = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_ItemPrefabs = new List<GameObject>();

    /// <summary>
    /// Model objects are named this prefix plus the Sex_Type name. CreatePlayerModel looks up that
    /// name to destroy a leftover model before creating a new one with the same name.
    /// </summary>
    private const string s_RoleNamePrefix = "__RankingModel__";

    /// <summary>
    /// Despite the s_ prefix this is an instance field. Awake builds it once, keyed by ranking type
    /// id. A repeated id in m_TypeIds makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<byte, DetailPrefabGroup> s_DetailPrefabsDic = null;

    [SerializeField]
    private UIRankingControl m_RankingCtrl;
    
    //title
    [SerializeField]
    private UISprite m_TitleSprite;
    //rank
    [SerializeField]
    private UILabel m_MyRankingLabel;
    //grid
    [SerializeField]
    private RankingDetailGrid m_DetailGrid;
    [SerializeField]
    private Transform m_DetailPanel;
    [SerializeField]
    private UICheckbox m_DefaultCheckBox;

    [SerializeField]
    private Transform m_ShowRectTL;
    [SerializeField]
    private Transform m_ShowRectBR;
    [SerializeField]
    private Transform m_PetShowRectTL;
    [SerializeField]
    private Transform m_PetShowRectBR;
    [SerializeField]
    private Camera m_ShowCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;
    [SerializeField]
    private PetScrutinizeControl m_PetScrutinizeControl;

    /// <summary>
    /// Seconds left before the next couple animation; Update counts it down only while
    /// m_bStartWatch is set. PlayAinmationEvent sets it to 2 each time it arms the countdown.
    /// </summary>
    [SerializeField]
    private float m_CoupleAniInterval = 2;

    [SerializeField]
    private GameObject m_ModelLoading;
    [SerializeField]
    private GameObject m_RankLoading;
    [SerializeField]
    private GameObject m_InfoCardBtn;

    /// <summary>
    /// The ranking type sent with each page request. It is also the key into s_DetailPrefabsDic,
    /// and types 1, 2 and 3 show the info card button.
    /// </summary>
    private byte m_nTypeId = 1;

    /// <summary>
    /// Set on a tab switch so that the next ShowPlayers rebuilds the models even if the selected
    /// rank number is unchanged, because the same rank can name a different entry on the new tab.
    /// </summary>
    private bool m_IsChangeCurType = false;
    private ERankingDetailType m_CurrentDetailType = ERankingDetailType.CurrentWeek;

    private Transform m_DetailColNames = null;
    /// <summary>
    /// A model slot registered with ObjectPositionData. Players and pets are placed here, and each
    /// release stores the value returned by UnRegistModelPosition.
    /// </summary>
    private Vector3 m_PlayerPosition = ObjectPositionData.DefaultPositon;

    private PlayerBase m_BoyPlayer = null;
    private PlayerBase m_GirlPlayer = null;
    private Pet m_BoyPet = null;
    private Pet m_GirlPet = null;

    /// <summary>
    /// Boy and girl couple animation lists. PlayCouplesAinmation reads both with the same random
    /// index, so entries at equal positions form one pair.
    /// </summary>
    private List<string> m_BoyAniList = null;
    private List<string> m_GirlAniList = null;

    /// <summary>
    /// Arms the couple animation countdown in Update. It is cleared when a new model show starts or
    /// data is cleared, so no timed animation fires on models that are being replaced.
    /// </summary>
    private bool m_bStartWatch = false;
    /// <summary>
    /// Passed to RefreshDetailRankingInfos for the first page reply after opening or after a tab
    /// switch, then cleared, so later page replies pass false.
    /// </summary>
    private bool m_NeedShowDefaultModel = false;

    public override void OnEnableEx()
    {
        base.OnEnableEx();
        // The listener exists only while the panel is enabled, so a hidden panel does not toggle
        // model visibility.
        Messenger<bool>.AddListener("ShowInfoCardInRanking", OnShowInfoCard);
    }

    public override void OnDisableEx()
    {
        base.OnDisableEx();
        Messenger<bool>.RemoveListener("ShowInfoCardInRanking", OnShowInfoCard);
    }

    /// <summary>
    /// 初始化排行榜详细界面
    /// </summary>
    public void InitRankingDetail(RankingParam param)
    {
        // ClearDatas runs before the new type is set because it destroys the previous column
        // titles and models. AttachPrefabs must run before InitColNames, since InitColNames writes
        // into the column-title instance that AttachPrefabs creates.
        m_RankingCtrl.ShowDetail(true);
        gameObject.SetActive(true);
        ClearDatas();
        if (m_DefaultCheckBox != null)
        {
            // The checkbox is checked to match the CurrentWeek type chosen just below, so the tab
            // shown and the type requested agree.
            m_DefaultCheckBox.isChecked = true;
        }
        m_NeedShowDefaultModel = true;
        //默认选中周排行
        m_CurrentDetailType = ERankingDetailType.CurrentWeek;
        m_nTypeId = param.m_nTypeId;

        AttachPrefabs();
        if (m_TitleSprite != null)
        {
            m_TitleSprite.spriteName = param.m_strTitle;
            m_TitleSprite.MakePixelPerfect();
        }
        InitColNames(param.m_ColTitleNames);
        if (m_DetailGrid != null)
        {
            m_DetailGrid.InitGrid();
        }
        // Only ranking types 1 to 3 offer the info card button; every other type hides it.
        m_InfoCardBtn.SetActive(m_nTypeId == 1 || m_nTypeId == 2 || m_nTypeId == 3);
    }

    /// <summary>
    /// requestPage is the page index, and the tab handlers pass 0 to start over. The page size
    /// comes from the grid, so no request is sent without a grid. The loading indicator turned on
    /// here is hidden in OnGetRankingDatasSuc.
    /// </summary>
    public void RequestRankingDetailDatas(ushort requestPage)
    {
        if (m_DetailGrid != null)
		{
            m_RankLoading.SetActive(true);
            NetworkMgr.SendMsg(new GameMsg_C2S_GetRankingDatas
            {
                CurrentPage = requestPage,
                PageSize = m_DetailGrid.PageSize,
                RankingDetailType = (byte)m_CurrentDetailType,
                TypeId = m_nTypeId
            });
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetRankingDatasSuc);
        }
        else
        {
            Debug.LogWarning("m_DetailGrid is null, you may lost the reference.");
        }
    }

    
    /// <summary>
    /// Selection state. m_CurrentSelectedRank holds the rank as a float, with 0 meaning nothing
    /// selected (ClearDatas resets it). m_IsShowingPlayer marks a running ShowNewPlayer, and
    /// m_HasPendingShow records a selection made during that run.
    /// </summary>
    private RankingDetailItem m_CurrentSelectedRankItem = null;
    private float m_CurrentSelectedRank = 0f;
    private bool m_IsShowingPlayer = false;
    private bool m_HasPendingShow = false;
    public void ShowPlayers(RankingDetailItem item)
    {
        if (item != null && item.CurDataInfo != null)
        {
            // Clicking the same rank twice does nothing the second time, unless a tab switch set
            // m_IsChangeCurType in between.
            if (m_CurrentSelectedRank != item.CurDataInfo.Rank || m_IsChangeCurType)
            {
                m_IsChangeCurType = false;

                if (m_CurrentSelectedRankItem != null)
                {
                    m_CurrentSelectedRankItem.IsSelected = false;
                }
                item.IsSelected = true;
                m_CurrentSelectedRank = item.CurDataInfo.Rank;
                m_CurrentSelectedRankItem = item;
                // While a show is running, only the latest item is remembered. Example: clicks on
                // ranks 1, 2 and 3 in quick succession show rank 1 and then rank 3, because rank
                // 2's item was replaced before the first run finished.
                if (m_IsShowingPlayer)
                {
                    m_HasPendingShow = true;
                }
                else
                {
                    // The coroutine runs on MainCoroutine rather than on this component, so
                    // deactivating this panel does not stop it in the middle of building or
                    // destroying models.
                    MainCoroutine.mainCoroutine.StartCoroutine(ShowNewPlayer(m_CurrentSelectedRankItem.CurDataInfo.Rank));
                }
            }
        }
        else
        {
            Debug.LogError("ShowPlayers error,RankingDetailItem is null ");
        }
    }

    /// <summary>
    /// A float holding a ushort rank compares exactly, so this matches the rank stored by
    /// ShowPlayers; it returns true for rank 0 when nothing is selected.
    /// </summary>
    public bool IsSelectRank(ushort rank)
    {
        return m_CurrentSelectedRank == rank;
    }

    /// <summary>
    /// Nested enumerators are driven by hand with MoveNext, yielding null once per step, so each
    /// inner step takes one frame. Any value an inner coroutine yields, such as a wait object, is
    /// discarded rather than honoured.
    /// </summary>
    private IEnumerator ShowNewPlayer(ushort level)
    {
        m_IsShowingPlayer = true;
        if(m_ModelLoading != null)
        {
            m_ModelLoading.SetActive(true);
        }
        // Stops any pending couple animation timer before the models it would animate are
        // destroyed.
        m_bStartWatch = false;

        IEnumerator itor = null;
        if (m_BoyPlayer != null)
        {
            itor = m_BoyPlayer.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_BoyPlayer = null;
        }
        // Only the girl player gets DestroyUIRoleCamera, because ShowPlayersAsync attaches the
        // role camera only to m_GirlPlayer.
        if (m_GirlPlayer != null)
        {
            m_GirlPlayer.DestroyUIRoleCamera();
            itor = m_GirlPlayer.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_GirlPlayer = null;
        }
        // Both pets share one camera key. It is reset to 0 after the first destroy, and
        // ShowPetModel's couple branch relies on that 0 to create a new camera.
        if (m_BoyPet != null)
        {
            m_BoyPet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            itor = m_BoyPet.DestroyPet();
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_BoyPet = null;
        }
        if (m_GirlPet != null)
        {
            m_GirlPet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            itor = m_GirlPet.DestroyPet();
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_GirlPet = null;
        }

		// The old slot is released and a fresh one registered before any model is built, so new
		// players and pets are placed at the new position.
		m_PlayerPosition = ObjectPositionData.UnRegistModelPosition(m_PlayerPosition);
        m_PlayerPosition = ObjectPositionData.RegistModelPosition();

		// Players are built before pets. ShowPetModel reads m_BoyPlayer in the couple branch and
		// places a single pet relative to m_PlayerPosition.
		itor = ShowPlayersAsync(level);
		while (itor.MoveNext())
		{
			yield return null;
		}

        itor = ShowPetModel(level);

        while (itor.MoveNext())
        {
            yield return null;
        }

        if(m_ModelLoading != null)
        {
            m_ModelLoading.SetActive(false);
        }
        // The busy flag is cleared before the pending check so the restarted run is not itself
        // treated as pending. The restart uses whatever item is selected at that moment.
        m_IsShowingPlayer = false;
        if (m_HasPendingShow)
        {
            m_HasPendingShow = false;
            if (m_CurrentSelectedRankItem != null && m_CurrentSelectedRankItem.CurDataInfo != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(ShowNewPlayer(m_CurrentSelectedRankItem.CurDataInfo.Rank));
            }
        }
	}

    private IEnumerator ShowPlayersAsync(ushort level)
    {
        // Looks up by rank in the data stored by OnGetRankingDatasSuc, so only ranks from the last
        // received page are found.
        CRankingDataInfo dataInfo = RankingData.GetRankingDataInfo(level);
        if (dataInfo != null && dataInfo.PersonInfos != null)
        {
            IEnumerator itor = null;
            int length = dataInfo.PersonInfos.Count;
            for (int i = 0; i < length; ++i)
            {
                // With one person, CreatePlayerModel stores that model in m_GirlPlayer whatever
                // its sex, so the single case below needs only m_GirlPlayer.
                itor = CreatePlayerModel(dataInfo, i, length == 1);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // Cameras and styles are set up only for one or two persons. Any other count still
            // builds the models but gives them no camera.
            if (m_GirlPlayer != null)
            {
                if (length == 1)
                {
                    itor = AnimationLoader.LoadRoomSceneAnimation();

                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    // m_GirlPlayer is checked again because ClearDatas can null it while this
                    // coroutine waits for the animations to load.
                    if (m_GirlPlayer != null)
                    {
                        m_GirlPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
                        m_ScrutinizeControl.TargetPlayer = m_GirlPlayer;
                        m_GirlPlayer.CurrentStyle = PlayerStyleType.Room;
                    }

                }
                else if (length == 2)
                {
                    // Both couple lists are fetched again for every show, before the couple styles
                    // are prepared with them.
                    m_BoyAniList = CoupleAnimationMgr.GetCoupleAnimation(true);
                    m_GirlAniList = CoupleAnimationMgr.GetCoupleAnimation(false);
                    if (m_BoyPlayer != null && m_GirlPlayer != null)
                    {
                        m_GirlPlayer.CurrentStyle = PlayerStyleType.World;
                        m_BoyPlayer.CurrentStyle = PlayerStyleType.World;
                        // The boy model is moved to the Player_UI layer here; the girl gets the
                        // role camera further down.
                        CommonFunc.SetLayer(m_BoyPlayer.gameObject, GameLayer.Player_UI, true);

                        itor = PrepareCouplesAnimation();
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        // Checked again after the animation preparation yields, for the same
                        // reason as the single-person case.
                        if (m_GirlPlayer != null)
                        {
                            m_GirlPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
                            m_ScrutinizeControl.TargetPlayer = m_GirlPlayer;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("There is no PersonInfo for No." + level);
        }
    }

    /// <summary>
    /// The key returned by CreateUIPetCamera, needed to destroy that camera later; 0 means no pet
    /// camera exists.
    /// </summary>
    private int m_nPetCameraKey;
    /// <summary>
    /// Keeps the shortest couple pet animation list seen. Example: a girl pet list of 3 sets it to
    /// 3; a later boy list of 5 leaves it at 3, because 3 &gt;= 5 is false.
    /// </summary>
    private int m_nCouplePetAniCount;

    private IEnumerator ShowPetModel(ushort level)
    {
        CRankingDataInfo dataInfo = RankingData.GetRankingDataInfo(level);
        if (dataInfo != null && dataInfo.PersonInfos != null)
        {
            IEnumerator itor = null;
            int length = dataInfo.PersonInfos.Count;
            for (int i = 0; i < length; i++)
            {

                // CreatePetModel builds nothing for a person without a pet, so either pet field
                // can remain null.
                itor = CreatePetModel(dataInfo, i, length == 1);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            if (length == 1)
            {
                if (m_GirlPet != null)
                {
                    // A single pet is placed at a fixed offset from the player slot and gets the
                    // pet camera straight away.
                    m_GirlPet.SetPetPosition(m_PlayerPosition + CommonDef.PET_POSITION_OFFSET);
                    m_nPetCameraKey = m_GirlPet.CreateUIPetCamera(m_PetShowRectTL.position, m_PetShowRectBR.position,
                                                                  m_ShowCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                    m_PetScrutinizeControl.InitControl(m_GirlPet, m_nPetCameraKey);

                    m_GirlPet.CurrentStyle = PlayerStyleType.World;
                }
            }
            else if (length == 2)
            {
                // In the couple case the girl pet is prepared before the boy pet. lastPet ends as
                // the boy pet when it exists, otherwise the girl pet, and the camera is attached
                // to that pet.
                Pet lastPet = null;
                if (m_GirlPet != null)
                {
                    m_GirlPet.CurrentStyle = PlayerStyleType.World;
                    itor = PrepareCouplePetAnimation(m_GirlPet, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    lastPet = m_GirlPet;
                }
                if (m_BoyPet != null)
                {
                    m_BoyPet.CurrentStyle = PlayerStyleType.World;
                    CommonFunc.SetLayer(m_BoyPlayer.gameObject, GameLayer.Player_UI, true);
                    itor = PrepareCouplePetAnimation(m_BoyPet, true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    lastPet = m_BoyPet;
                }
                // The zero-key check keeps a second camera from being created when one is already
                // registered.
                if (lastPet != null && m_nPetCameraKey == 0)
                {
                    m_nPetCameraKey = lastPet.CreateUIPetCamera(m_PetShowRectTL.position, m_PetShowRectBR.position,
                                                                    m_ShowCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Pet);
                    m_PetScrutinizeControl.InitControl(lastPet, m_nPetCameraKey);
                }
            }
        }
        else
        {
            Debug.LogError("There is no PersonInfo for No." + level);
        }
    }

    /// <summary>
    /// Splits the pet owner's comma-separated couple animation string for the given side. Only the
    /// entry count is used here; the style prepares the animations itself.
    /// </summary>
    private IEnumerator PrepareCouplePetAnimation(Pet playerPet, bool isBoy)
    {
        if (playerPet != null)
        {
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
                // The count is taken when nothing is recorded yet or when the new list is no
                // longer than the recorded one, which keeps the minimum.
                if (m_nCouplePetAniCount == 0 || m_nCouplePetAniCount >= tempStrArray.Length)
                {
                    m_nCouplePetAniCount = tempStrArray.Length;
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
    /// Builds logic-only player data named prefix plus sexType, so CreatePlayerModel can find it by
    /// that name later. m_bIsBoy still comes from info.Sex, even when GetSexType has overridden the
    /// sex. Returns null when info is null.
    /// </summary>
    private PlayerBase CreatePlayerLogic(CRankingPlayerInfo info,Sex_Type sexType)
    {
        PlayerBase player = null;
        if (info != null)
        {

            //scrutinizeData logic player data
            BriefAttr attr = new BriefAttr
            {
                m_strRoleName = s_RoleNamePrefix + sexType.ToString(),
                m_bIsBoy = info.Sex == 1,
                m_nSkinColor = info.Skin,
                m_bIsVIP = info.IsVIP,
                m_nVIPLevel = info.VIPLevel,
                m_nTransformId = info.TransformId
            };

            player = PlayerManager.CreateLogic(attr, true, info.ItemPacket, info.GenePacket);
        }
        return player;
    }

    /// <summary>
    /// When SmallRoleId is nonzero, the entry whose RoleId matches it becomes Female and every
    /// other entry becomes Male, whatever its stored sex. Example: SmallRoleId 42 with role ids 42
    /// and 17 gives 42 Female and 17 Male. When SmallRoleId is 0, the stored Sex value is cast
    /// directly.
    /// </summary>
    private Sex_Type GetSexType(CRankingDataInfo dataInfo,CRankingPlayerInfo info)
    {
        Sex_Type sexType = (Sex_Type)info.Sex;
        if (dataInfo.SmallRoleId != 0)
        {
            if (info.RoleId == dataInfo.SmallRoleId)
            {
                sexType = Sex_Type.Female;
            }
            else
            {
                sexType = Sex_Type.Male;
            }
        }
        return sexType;
    }

    private IEnumerator CreatePlayerModel(CRankingDataInfo dataInfo, int index, bool isSingle)
    {
        if (dataInfo != null && dataInfo.PersonInfos != null && dataInfo.PersonInfos.Count > index)
        {
            CRankingPlayerInfo info = dataInfo.PersonInfos[index];
            Sex_Type sexType = GetSexType(dataInfo, info);
            PlayerBase player = null;

            // A model left over under the same name is destroyed first, so creating the new one
            // does not leave two objects with that name.
            GameObject tmpGo = GameObject.Find( s_RoleNamePrefix + sexType.ToString());
            if (tmpGo != null)
            {
                player = tmpGo.GetComponent<PlayerBase>();
                if (player != null)
                {
                    IEnumerator itor = player.DestroyPlayer();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    Debug.LogError("Can't find component NewPlayer in GameObject " + s_RoleNamePrefix + info.Sex);
                }
            }

            player = CreatePlayerLogic(info, sexType);
            if (player != null)
            {
                // The position is set before CreatePhysics runs. The model goes to the girl slot
                // when it is the only one or is Female, and to the boy slot otherwise.
                player.transform.position = m_PlayerPosition;
                if (isSingle || sexType == Sex_Type.Female)
                {
                    m_GirlPlayer = player;
                }
                else
                {
                    m_BoyPlayer = player;
                }

                IEnumerator itor = player.CreatePhysics(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("NewPlayer create failed.");
            }
        }
        else
        {
            Debug.LogError("Function CreatePlayerModel's parameter 'info' is null.");
        }
    }

    private IEnumerator CreatePetModel(CRankingDataInfo dataInfo, int index, bool isSingle)
    {
        IEnumerator itor = null;
        if (dataInfo != null && dataInfo.PersonInfos != null && dataInfo.PersonInfos.Count > index)
        {
            CRankingPlayerInfo info =  dataInfo.PersonInfos[index];
            if (info.PlayerPet != null)
            {
                Sex_Type sexType = GetSexType(dataInfo, info);
                // The pet is created from the entry's pet data and role id. Its physics are built
                // before it is moved to the player slot, and it is assigned to a slot with the
                // same rule as the player models.
                Pet newPet = Pet.CreatePetLogic(info.PlayerPet,info.RoleId);
                if (newPet != null)
                {
                    itor = newPet.CreatePetPhysics(true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    newPet.transform.position = m_PlayerPosition;
                    if (isSingle || sexType == Sex_Type.Female)
                    {
                        m_GirlPet = newPet;
                    }
                    else
                    {
                        m_BoyPet = newPet;
                    }

                }
                else
                {
                    Debug.LogError("UIRankingDetailControl CreatePetModel ,Create CreatePlayerPetLogic error.");
                }

            }
        }
        else
        {
            Debug.LogError("UIRankingDetailControl CreatePetModel ,DataInfo Error." + (dataInfo != null) + "  " + (dataInfo.PersonInfos != null) + "  "
                        + (dataInfo.PersonInfos.Count > index));
        }
    }

    /// <summary>
    /// The boy style is prepared before the girl style, each with this object and its animation
    /// list. The first random pair then starts immediately, without waiting for an animation event.
    /// </summary>
    private IEnumerator PrepareCouplesAnimation()
    {
        if (m_BoyPlayer != null && m_GirlPlayer != null)
        {
            IEnumerator itor = null;
            PlayerWorldStyle boyStyle = m_BoyPlayer.RoleStyle as PlayerWorldStyle;
            if (boyStyle != null)
            {
                itor = boyStyle.PrepareCoupleAnimation(true, this.gameObject, m_BoyAniList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogWarning("Boy PlayerWorldStyle can not be null.");
            }

            PlayerWorldStyle girlStyle = m_GirlPlayer.RoleStyle as PlayerWorldStyle;
            if (girlStyle != null)
            {
                itor = girlStyle.PrepareCoupleAnimation(false, this.gameObject, m_GirlAniList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogWarning("Girl PlayerWorldStyle can not be null.");
            }
            PlayCouplesAinmation();
        }
        else
        {
            Debug.LogError("girl or boy player object is null.");
        }
    }

    /// <summary>
    /// The random index is drawn from the girl list's length and also used on the boy list, so the
    /// boy list must be at least as long. Random.Range with int bounds excludes the maximum: a
    /// length of 4 gives 0 to 3.
    /// </summary>
    private void PlayCouplesAinmation()
    {
        if (m_GirlAniList != null)
        {
            int length = m_GirlAniList.Count;
            int rdm = UnityEngine.Random.Range(0, length);
            string aniName = m_BoyAniList[rdm];
            // An empty entry skips that side, so one partner can play while the other keeps its
            // current animation.
            if (!string.IsNullOrEmpty(aniName))
            {
                PlayerWorldStyle boyStyle = m_BoyPlayer.RoleStyle as PlayerWorldStyle;
                if (boyStyle != null)
                {
                    boyStyle.PlaySingleAnimation(aniName);
                }
            }
            aniName = m_GirlAniList[rdm];
            if (!string.IsNullOrEmpty(aniName))
            {
                PlayerWorldStyle girlStyle = m_GirlPlayer.RoleStyle as PlayerWorldStyle;
                if (girlStyle != null)
                {
                    girlStyle.PlaySingleAnimation(aniName);
                }
            }
        }
        else
        {
            Debug.LogError("There is no couples animation list.");
        }
    }

    /// <summary>
    /// 监听男女一起做动作时的动画最后一帧，动作完成后切换动作
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        m_CoupleAniInterval = 2f;
        m_bStartWatch = true;
    }
    
    /// <summary>
    /// Does nothing for a type without a prefab group, leaving the grid's item prefab unchanged.
    /// The column-title instance is parented under m_DetailPanel, and the prefab root's position is
    /// used as its local position.
    /// </summary>
    private void AttachPrefabs()
    {
        if (s_DetailPrefabsDic != null)
        {
            DetailPrefabGroup detailGroup = null;
            if (s_DetailPrefabsDic.TryGetValue(m_nTypeId, out detailGroup))
            {
                m_DetailGrid.DetailItemPrefab = detailGroup.ItemPrefab;

                if (detailGroup.ColTitlePrefab != null)
                {
                    GameObject tmpColTitles = Instantiate(detailGroup.ColTitlePrefab) as GameObject;
                    m_DetailColNames = tmpColTitles.transform;
                    m_DetailColNames.parent = m_DetailPanel;
                    m_DetailColNames.localPosition = detailGroup.ColTitlePrefab.transform.position;
                    m_DetailColNames.localScale = detailGroup.ColTitlePrefab.transform.localScale;
                    GlobalFunc.SetFont(tmpColTitles);
                }
            }
        }
    }

    /// <summary>
    /// Called from ClearDatas, so every InitRankingDetail removes the column titles that the
    /// previous AttachPrefabs created.
    /// </summary>
    private void DetachPrefabs()
    {
        if (m_DetailColNames != null)
        {
            Destroy(m_DetailColNames.gameObject);
        }
    }

    /// <summary>
    /// set column titles
    /// </summary>
    /// <param name="names">column title list</param>
    private void InitColNames(List<string> names)
    {
        if (names != null)
        {
            if (m_DetailColNames != null)
            {
                int length = (names.Count < m_DetailColNames.childCount ? names.Count : m_DetailColNames.childCount);
                UILabel colCailia = null;
                for (int i = 0; i < length; i++)
                {
                    colCailia = m_DetailColNames.GetChild(i).GetComponent<UILabel>();
                    if (colCailia != null)
                    {
                        colCailia.text = (names[i]);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Function InitColNames's parameter is null.");
        }
    }

    #region event function
    /// <summary>
    /// 切换为当前周提交时间排行，并且初始化数据
    /// </summary>
    private void OnClickCurWeek()
    {
        if(m_CurrentDetailType != ERankingDetailType.CurrentWeek)
        {
            m_IsChangeCurType = true;
            m_CurrentDetailType = ERankingDetailType.CurrentWeek;
            m_NeedShowDefaultModel = true;
            RequestRankingDetailDatas(0);
        }
    }

    /// <summary>
    /// 切换为上一周提交时间排行，并且初始化数据
    /// </summary>
    private void OnClickLastWeek()
    {
        if (m_CurrentDetailType != ERankingDetailType.LastWeek)
        {
            m_IsChangeCurType = true;
            m_CurrentDetailType = ERankingDetailType.LastWeek;
            m_NeedShowDefaultModel = true;
            RequestRankingDetailDatas(0);
        }
    }

    /// <summary>
    /// 切换为当前活跃值提交时间，并且初始化数据
    /// </summary>
    private void OnClickActive()
    {
        if (m_CurrentDetailType != ERankingDetailType.Active)
        {
            m_IsChangeCurType = true;
            m_CurrentDetailType = ERankingDetailType.Active;
            m_NeedShowDefaultModel = true;
            RequestRankingDetailDatas(0);
        }
    }

    /// <summary>
    /// Hides the panel and clears models and data, then asks the ranking control to request its
    /// current page again.
    /// </summary>
    private void OnClickClose()
    {
        m_RankingCtrl.ShowDetail(false);
        gameObject.SetActive(false);
        ClearDatas();
        m_RankingCtrl.RerequestCurrentPage();
    }

    /// <summary>
    /// The info card is requested for the first person of the selected entry, so for a couple it
    /// always shows the first person listed.
    /// </summary>
    private void OnClickInfoCard()
    {
        if (m_CurrentSelectedRankItem != null && m_CurrentSelectedRankItem.CurDataInfo != null)
        {
            CRankingDataInfo curDataInfo = RankingData.GetRankingDataInfo(m_CurrentSelectedRankItem.CurDataInfo.Rank);
            if (curDataInfo != null && curDataInfo.PersonInfos.Count > 0)
            {
                MainLogic.RequestViewInfocard(curDataInfo.PersonInfos[0].RoleId);
            }
        }
        
    }
    #endregion


    private void OnGetRankingDatasSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetRankingDatasSuc recvMsg = (GameMsg_S2C_GetRankingDatasSuc)msg;
        // The reply is stored before the grid refresh, so any lookup by rank made after this point
        // finds the new page.
        RankingData.Serialize(recvMsg.RankingDatas);//总表
        if (m_DetailGrid != null)
		{
            m_DetailGrid.RefreshDetailRankingInfos(recvMsg.RankingDatas, recvMsg.Total, recvMsg.CurrentPage, m_NeedShowDefaultModel);
            // Cleared only when a grid exists. Without a grid the flag stays set for the next
            // reply.
            m_NeedShowDefaultModel = false;
        }
        ShowMyRank(recvMsg.MyRanking);
        m_RankLoading.SetActive(false);
    }

    /// <summary>
    /// A rank of 0 means the viewer is not ranked, and a tip text is shown instead of a number.
    /// </summary>
    private void ShowMyRank(ushort myRank)
    {
        if(myRank > 0)
        {
            m_MyRankingLabel.text = "NO." + myRank;
        }
        else
        {
            m_MyRankingLabel.text = SystemTips.GetTipsContent("Ranking_OutOfRanking");
        }

    }

	/// <summary>
	/// Fields are reset first so a running ShowNewPlayer or a later ShowPlayers sees no selection.
	/// Each model field is set to null before its destroy coroutine starts on MainCoroutine, and
	/// this method does not wait for those coroutines to finish.
	/// </summary>
	public void ClearDatas()
	{
        //negative some fields
        m_NeedShowDefaultModel = false;
		m_bStartWatch = false;
        m_CurrentSelectedRank = 0;

		//destroy players
		m_RankLoading.SetActive(true);
        m_ModelLoading.SetActive(true);
        DetachPrefabs();

        m_CurrentSelectedRankItem = null;
        // Releases the model slot; ShowNewPlayer registers a new one before building any models.
        m_PlayerPosition = ObjectPositionData.UnRegistModelPosition(m_PlayerPosition);
        if (m_GirlPlayer != null)
        {
            PlayerBase tmpPlayer = m_GirlPlayer;
            m_GirlPlayer = null;
            tmpPlayer.DestroyUIRoleCamera();
            MainCoroutine.mainCoroutine.StartCoroutine(tmpPlayer.DestroyPlayer());
        }
        if (m_BoyPlayer != null)
        {
            PlayerBase tmpPlayer = m_BoyPlayer;
            m_BoyPlayer = null;
            MainCoroutine.mainCoroutine.StartCoroutine(tmpPlayer.DestroyPlayer());
            m_BoyPlayer = null;
        }
        if (m_BoyPet != null)
        {
            Pet tmpPet = m_BoyPet;
            m_BoyPet = null;
            tmpPet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            MainCoroutine.mainCoroutine.StartCoroutine(tmpPet.DestroyPet());
        }
        if (m_GirlPet != null)
        {
            Pet tmpPet = m_GirlPet;
            m_GirlPet = null;
            tmpPet.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            MainCoroutine.mainCoroutine.StartCoroutine(tmpPet.DestroyPet());
        }
	}

    #region checkInf
    /// <summary>
    /// Reply handler registered in Start; the message is handed straight to
    /// GlobalFunc.GetOtherPlayerInfo.
    /// </summary>
    private void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    /// <summary>
    /// Hides every existing player and pet model while the info card is shown and shows them again
    /// when it closes; empty slots are skipped.
    /// </summary>
    private void OnShowInfoCard(bool showOrNot)
    {
        if (m_BoyPlayer != null)
        {
            m_BoyPlayer.gameObject.SetActive(!showOrNot);
        }

        if (m_GirlPlayer != null)
        {
            m_GirlPlayer.gameObject.SetActive(!showOrNot);
        }

        if (m_BoyPet != null)
        {
            m_BoyPet.gameObject.SetActive(!showOrNot);
        }

        if (m_GirlPet != null)
        {
            m_GirlPet.gameObject.SetActive(!showOrNot);
        }
    }
    #endregion

    /// <summary>
    /// The dictionary is built here, before Start and before any InitRankingDetail call, because
    /// AttachPrefabs reads it.
    /// </summary>
    private void Awake()
    {
        if (s_DetailPrefabsDic == null)
        {
            s_DetailPrefabsDic = new Dictionary<byte, DetailPrefabGroup>();
            
            int count = m_TypeIds.Count;
            if (count == m_ColTitlePrefabs.Count && count == m_ItemPrefabs.Count)
            {
                for (int i = 0; i < count; ++i)
                {
                   s_DetailPrefabsDic.Add(m_TypeIds[i],
                                          new DetailPrefabGroup() { TypeId = m_TypeIds[i], ColTitlePrefab = m_ColTitlePrefabs[i], ItemPrefab = m_ItemPrefabs[i] });
                }
            }
        }
    }

	// Use this for initialization
	private void Start () 
	{
        // Both server reply handlers are registered once, when the component first starts.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRankingDatasSuc, OnGetRankingDatasSuc);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Counts down only after PlayAinmationEvent arms it. Clearing m_bStartWatch before playing
        // makes each event produce exactly one new pair.
        if (m_bStartWatch)
        {
            m_CoupleAniInterval -= Time.deltaTime;
            if (m_CoupleAniInterval < 0)
            {
                m_bStartWatch = false;
                PlayCouplesAinmation();
            }
        }
	}
}
