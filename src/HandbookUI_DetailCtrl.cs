/*
 * Shows the detail panel for one handbook entry: it fills the labels from item data, builds a
 * preview player wearing the item and its recommended group (or a wedding-ring model instead), and
 * handles collect, like and dislike votes with the server. OnShow releases the old preview and
 * runs the PrepareAll coroutine. Refresh, used by next and previous through the stored linked-list
 * node, runs RefreshAll, which keeps the current player when it can and unloads only the slots the
 * new entry does not use. Both coroutines end by attaching the UI role camera, setting mPrepareEnd
 * and showing the navigation buttons. Full view waits for mPrepareEnd.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Logic = LoveDance.Client.Logic;

/// <summary>
/// 换装界面 换装详情控制
/// </summary>
public class HandbookUI_DetailCtrl : NetMonoBehaviour
{
    /// <summary>
    /// Entry being shown. _InitUI sets it before any coroutine starts, so PrepareAll and RefreshAll
    /// always read the new entry.
    /// </summary>
    private LoveDance.Client.Data.Handbook.CHandbookInfo mHandbookInfo;
    /// <summary>
    /// Preview player owned by this panel. It is destroyed in _Release and replaced in RefreshAll
    /// when a rebuild is needed.
    /// </summary>
    private PlayerBase mPlayer;
    /// <summary>
    /// Sex of the preview model, set by InitRoleSex. It can differ from the main player's sex when
    /// the item requires the other sex.
    /// </summary>
    private bool mIsBoy;
    /// <summary>
    /// Ring model parented to the preview player. RefreshAll destroys it before loading the next
    /// entry.
    /// </summary>
    private GameObject mRingObj;
    /// <summary>
    /// False while a load coroutine runs. OnClickFull does nothing until it is true.
    /// </summary>
    private bool mPrepareEnd;
    /// <summary>
    /// Joins tag names, giving for example "A/B/C".
    /// </summary>
    private const string TagSlite = "/";
    [SerializeField] private Camera mMainCamera;
    [SerializeField] private PlayerScrutinizeControl mPlayerControl;
    [SerializeField] private Transform mPlayerTL;
    [SerializeField] private Transform mPlayerBR;

    [SerializeField] private UILabel mLabelName;
    [SerializeField] private UILabel mLabelTag;
    [SerializeField] private UILabel mLabelGetWay;
    [SerializeField] private UILabel mLabelTime;

    [SerializeField] private HandbookUI_RecommendedList mRecommendedList;

    [SerializeField] private UILabel mLabelCollectAmount;
    [SerializeField] private UILabel mLabelLikeAmount;
    [SerializeField] private UILabel mLabelDislikeAmount;

    [SerializeField] private HandbookDetailOptionBtn mBtnCollect;
    [SerializeField] private HandbookDetailOptionBtn mBtnLike;
    [SerializeField] private HandbookDetailOptionBtn mBtnDislike;

    [SerializeField] private HandbookUI_Ctrl mHandbookUICtrl;

    [SerializeField] private UILabel mLabelHelp;

    [SerializeField] private HandbookUI_FullShowPlayer m_FullShow;

    [SerializeField] private GameObject m_BtnPrecious;
    [SerializeField] private GameObject m_BtnNext;

    [SerializeField] private GameObject m_PlayerLoding;

    /// <summary>
    /// Node of the shown entry in the caller's list. Its Next and Previous drive navigation and
    /// button visibility.
    /// </summary>
    private LinkedListNode<CHandbookInfo> m_LinkedListNode;

    /// <summary>
    /// Cast to byte and sent as mType in the set-state request. This class sends only Like, Dislike
    /// and Collect.
    /// </summary>
    private enum OptionType
    {
        Begin = 0,
        Like = 1,
        Dislike = 2,
        Collect = 3,
        End = 4
    }

    /// <summary>
    /// Effect name of the loaded ring, or empty when none is loaded. Release calls check it, so
    /// ReleaseEffect only runs for a name that was actually loaded.
    /// </summary>
    private string mRingEffectName = string.Empty;

    /// <summary>
    /// Write-only switch for the loading indicator.
    /// </summary>
    private bool LoadingPlayer
    {
        set
        {
            m_PlayerLoding.SetActive(value);
        }
    }

    public void OnShow(LinkedListNode<CHandbookInfo> node)
    {
        gameObject.SetActive(true);
        LoadingPlayer = false;
        if(node != null)
        {
            // The old player, ring effect and pose animation are freed before _Init creates a new
            // player for this entry.
            _Release();
            _Init(node.Value);
            RequstClothPersonalInfo();
            m_LinkedListNode = node;
        }
        else
        {
            // A null node changes nothing except that the panel becomes active.
            Debug.LogError("HandbookUI_DetailCtrl show data is null!");
        }
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
        _Release();
    }

    private void _Release()
    {
        // Stopping by string only affects coroutines that were started by string, which is how
        // PrepareAll and RefreshAll are started.
        StopCoroutine("PrepareAll");
        StopCoroutine("RefreshAll");
        if (mPlayer != null)
        {
            // mPlayer is cleared before the destroy call, so the field never points at a player
            // being destroyed.
            PlayerBase player = mPlayer;
            mPlayer = null;
            player.DestroyPlayerImmediate();
        }
        if(mRingEffectName != string.Empty)
        {
            EffectLoader.ReleaseEffect(mRingEffectName);
        }
        mRingEffectName = string.Empty;
        if (AnimationLoader.HandbookAniExist)
        {
            AnimationLoader.ClearHandbookPoseAnimation();
        }
    }

    /// <summary>
    /// Order matters. _InitUI sets mHandbookInfo, InitRoleSex reads it to pick the sex, and
    /// CreateNewPlayer uses that sex.
    /// </summary>
    private void _Init(CHandbookInfo handbookInfo)
    {
        _InitUI(handbookInfo);
        InitRoleSex();
        mPlayer = CreateNewPlayer();
        StopCoroutine("PrepareAll");
        StartCoroutine("PrepareAll");
    }

    private void _InitUI(CHandbookInfo handbookInfo)
    {
        // Navigation buttons stay hidden until the load coroutine finishes and calls SetBtnState,
        // so next and previous cannot start another load mid-way.
        m_BtnPrecious.SetActive(false);
        m_BtnNext.SetActive(false);
        mHandbookInfo = handbookInfo;
        InitLabel();
        var item = ItemDataMgr.GetByID(handbookInfo.mItemType);
        if (item != null)
        {
            mLabelName.text = item.m_strName;
        }
        StringBuilder sb = new StringBuilder();
        List<string> tagList = new List<string>();
        // Tags whose name lookup is empty are dropped before joining. For example, tags 3, 7 and
        // 9, where 7 has no name, give "A/C" rather than "A//C".
        for(int i = 0; i < handbookInfo.mListTag.Count; i++)
        {
            string tag = HandbookInfoMgr.GetHandbookTagName(handbookInfo.mListTag[i]);
            if(!string.IsNullOrEmpty(tag))
            {
                tagList.Add(tag);
            }
        }
        for (int i = 0; i < tagList.Count; i++)
        {
            sb.Append(tagList[i]);
            // The separator goes only between names, never after the last one.
            if (i + 1 != tagList.Count)
            {
                sb.Append(TagSlite);
            }
        }
        mLabelTag.text = sb.ToString();
        mLabelGetWay.text = handbookInfo.mStrGetWay;
        mLabelTime.text = GetTime(handbookInfo);
        // Buttons start off until OnGetClohtPersonInfo delivers the server state for this entry.
        mBtnCollect.SetOptionState(false);
        mBtnLike.SetOptionState(false);
        mBtnDislike.SetOptionState(false);
        // Clearing the lock means a collect reply for the previous entry is ignored by
        // OnGetCollectRes.
        m_InCollecting = false;
    }

    /// <summary>
    /// Each nested loader is stepped by hand with MoveNext and yields one frame per step, so the
    /// whole load runs inside this one coroutine. A ring entry skips physics, clothes and pose. An
    /// item missing from ItemDataMgr still gets a camera on a bare player.
    /// </summary>
    private IEnumerator PrepareAll()
    {
        mPrepareEnd = false;
        LoadingPlayer = true;
        if (mHandbookInfo != null)
        {
            InitRecommendCloth(mHandbookInfo.mListRecommendedGroups);
            IEnumerator itor = null;
            var itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);
            if(itemInfo != null)
            {
                if(itemInfo.IsWeddingRing())
                {
                    itor = LoadWeddingRing(mHandbookInfo.mItemType);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    itor = mPlayer.CreatePhysics(false, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = LoadCloth();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = AnimationLoader.LoadHandbookPoseAnimation(mIsBoy);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            // The camera and the control target are set only after loading, so the first frame
            // shows the dressed model.
            mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
            mPlayerControl.TargetPlayer = mPlayer;
            mPlayer.CurrentStyle = PlayerStyleType.Handbook;
        }
        mPrepareEnd = true;
        LoadingPlayer = false;
        SetBtnState();
    }

    /// <summary>
    /// The previous entry is captured before _InitUI overwrites mHandbookInfo. RefreshAll needs it
    /// to know what to unload, and it is passed as the single object argument that StartCoroutine
    /// by name allows.
    /// </summary>
    public void Refresh(LinkedListNode<CHandbookInfo> node)
    {
        if (node != null)
        {
            var preHandbookInfo = mHandbookInfo;
            _InitUI(node.Value);
            RequstClothPersonalInfo();
            m_LinkedListNode = node;
            StartCoroutine("RefreshAll", preHandbookInfo);
        }
        else
        {
            Debug.LogError("HandbookUI_DetailCtrl show data is null!");
        }
    }

    private IEnumerator RefreshAll(object o)
    {
        if(mPlayer != null)
        {
            // The UI camera is removed first and recreated at the end, for either the reused
            // player or a new one.
            mPlayer.DestroyUIRoleCamera();
        }
        mPrepareEnd = false;
        LoadingPlayer = true;
        InitRecommendCloth(mHandbookInfo.mListRecommendedGroups);
        IEnumerator itor = null;
        CHandbookInfo preHandbookInfo = o as CHandbookInfo;
        // Any old ring is removed even if the new entry is also a ring, because LoadWeddingRing
        // creates a fresh instance.
        if (mRingObj != null)
        {
            Destroy(mRingObj);
        }
        if(mRingEffectName != string.Empty)
        {
            EffectLoader.ReleaseEffect(mRingEffectName);
        }
        mRingEffectName = string.Empty;
        bool needCreatePlayer = false;
        // The previous sex is captured before InitRoleSex recomputes it for the new entry.
        bool preIsBoy = mIsBoy;
        InitRoleSex();
        bool preIsRing = false;
        bool curIsRing = false;
        if (preHandbookInfo != null)
        {
            var preItemInfo = ItemDataMgr.GetByID(preHandbookInfo.mItemType);
            if (preItemInfo != null)
            {
                if (preItemInfo.IsWeddingRing())
                {
                    preIsRing = true;
                }
                // The previous item's effect parts are unloaded from the current player before
                // deciding whether to rebuild it.
                foreach (DictionaryEntry de in preItemInfo.m_aGeneMap)
                {
                    GeneInfo geneInfo = (GeneInfo)de.Value;
                    itor = mPlayer.UnloadEffectPartAsync(geneInfo.m_nGeneID);
                    while (itor.MoveNext()) { yield return null; }
                }
            }
        }
        var curItemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);
        if(curItemInfo != null)
        {
            if(curItemInfo.IsWeddingRing())
            {
                curIsRing = true;
            }
        }
        // The player is rebuilt whenever either item is a ring, because a ring preview has no
        // physics or clothes to reuse, or when the preview sex changes. Two clothing items for
        // the same sex keep the same player.
        needCreatePlayer = preIsRing || curIsRing || preIsBoy != mIsBoy;
        if(needCreatePlayer)
        {
            mPlayer.DestroyPlayerImmediate();
            mPlayer = CreateNewPlayer();
        }
        else
        {
            // Only slots used by the previous entry and not by the new one are unloaded. Shared
            // slots stay in place until LoadCloth runs.
            List<ItemCloth_Type> releaseClothType = GetDiffCloth(preHandbookInfo, mHandbookInfo);
            for (int i = 0; i < releaseClothType.Count; i++)
            {
                itor = mPlayer.UnloadBodyPartAsync(releaseClothType[i]);
                while (itor.MoveNext()) { yield return null; }
            }
        }
        // curIsRing is false when curItemInfo is null.
        if(curIsRing)
        {
            itor = LoadWeddingRing(mHandbookInfo.mItemType);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            // A kept player already has its physics, so physics are created only for a new player.
            if (needCreatePlayer)
            {
                itor = mPlayer.CreatePhysics(false, PhysicsType.Player);
                while (itor.MoveNext()) { yield return null; }
            }
            itor = LoadCloth();
            while (itor.MoveNext()) { yield return null; }
            itor = AnimationLoader.LoadHandbookPoseAnimation(mIsBoy);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
        mPlayerControl.TargetPlayer = mPlayer;
        mPlayer.CurrentStyle = PlayerStyleType.Handbook;
        mPrepareEnd = true;
        LoadingPlayer = false;
        SetBtnState();
    }

    /// <summary>
    /// Returns the slot types of the previous entry that the new entry lacks. For example, previous
    /// {Hair, Coat} and current {Coat, Shoes} give [Hair]. A null previous entry gives an empty
    /// list, because GetListCloth returns an empty list for null.
    /// </summary>
    private List<ItemCloth_Type> GetDiffCloth(CHandbookInfo preHandbookInfo, CHandbookInfo curHandbookInfo)
    {
        List<ItemCloth_Type> result = new List<ItemCloth_Type>();
        List<ItemCloth_Type> preClothType = GetClothTypeList(GetListCloth(preHandbookInfo));
        List<ItemCloth_Type> curClothType = GetClothTypeList(GetListCloth(curHandbookInfo));
        for(int i = 0; i < preClothType.Count; i++)
        {
            if(!curClothType.Contains(preClothType[i]))
            {
                result.Add(preClothType[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// Maps item IDs to their clothing slots. IDs not found in ItemDataMgr are skipped, and
    /// duplicate slots are kept.
    /// </summary>
    private List<ItemCloth_Type> GetClothTypeList(List<uint> listCloth)
    {
        List<ItemCloth_Type> result = new List<ItemCloth_Type>();
        CItemInfo itemInfo = null;
        for(int i = 0; i < listCloth.Count; i++)
        {
            itemInfo = ItemDataMgr.GetByID(listCloth[i]);
            if(itemInfo != null)
            {
                result.Add((ItemCloth_Type)(int)itemInfo.GetClothPos());
            }
        }
        return result;
    }

    /// <summary>
    /// Loads the main item and then each recommended item. Clothes load as body parts from the
    /// resource name atlas + ".clh". Badges load one effect part per gene-map entry. Other item
    /// kinds and unknown IDs are skipped.
    /// </summary>
    private IEnumerator LoadCloth()
    {
        IEnumerator itor = null;
        List<uint> listCloth = GetListCloth(mHandbookInfo);
        for (int i = 0; i < listCloth.Count; i++)
        {
            var itemInfo = ItemDataMgr.GetByID(listCloth[i]);
            if (itemInfo != null)
            {
                if (itemInfo.IsCloth())
                {
                    string partResName = itemInfo.m_strAtlas + ".clh";
                    itor = mPlayer.LoadBodyPartAsync(listCloth[i], (ItemCloth_Type)itemInfo.GetClothPos(), partResName, null, false);
                    while (itor.MoveNext()) { yield return null; }
                }
                else if (itemInfo.IsBadge())
                {
                    foreach (DictionaryEntry de in itemInfo.m_aGeneMap)
                    {
                        GeneInfo geneInfo = (GeneInfo)de.Value;
                        itor = mPlayer.LoadEffectPartAsync(geneInfo.m_nGeneID, geneInfo.m_nParam1, geneInfo.m_nParam2, false);
                        while (itor.MoveNext()) { yield return null; }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With no ring effect info for the item, nothing loads and mRingEffectName stays empty.
    /// </summary>
    private IEnumerator LoadWeddingRing(uint itemType)
    {
        var effectInfo = EffectInfoMgr.GetWeddingRingEffectInfoByItemId(itemType);
        if(effectInfo != null)
        {
            mRingEffectName = effectInfo.m_RingEffectName;
            IEnumerator itor = EffectLoader.LoadEffectSync(mRingEffectName);
            while (itor.MoveNext()) { yield return null; }
            GameObject effectAsset = EffectLoader.GetEffectSource(mRingEffectName);
            if (effectAsset != null)
            {
                mRingObj = (GameObject)Instantiate(effectAsset);
                mRingObj.transform.parent = mPlayer.transform;
                // The ring sits 0.87 above the player's origin. Its scale makes the mesh width
                // 0.4: a width of 2 gives a scale of 0.2.
                mRingObj.transform.localPosition = new Vector3(0, 0.87f, 0);
                float modelWidth = CommonFunc.GetMeshFilterWidth(mRingObj.GetComponent<MeshFilter>());
                float scale = 0.4f / modelWidth;
                mRingObj.transform.localScale = Vector3.one * scale;
                CommonFunc.SetLayer(mRingObj, GameLayer.Player_UI, true);
            }
        }
    }

    private void InitRecommendCloth(List<uint> itemList)
    {
        mRecommendedList.Init(itemList);
    }

    /// <summary>
    /// Starts from the main player's sex and switches only when the item requires the other one.
    /// For example, a boy viewing an item that needs Female gets a girl preview. Items with any
    /// other sex requirement keep the player's sex.
    /// </summary>
    private void InitRoleSex()
    {
        mIsBoy = Logic.CommonLogicData.MainPlayer.RoleAttr.IsBoy;
        if (mHandbookInfo != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(mHandbookInfo.mItemType);
            if (itemInfo != null)
            {
                if (mIsBoy)
                {
                    if (itemInfo.m_SexNeed == Sex_Type.Female)
                    {
                        mIsBoy = false;
                    }
                }
                else
                {
                    if (itemInfo.m_SexNeed == Sex_Type.Male)
                    {
                        mIsBoy = true;
                    }
                }
            }
        }
    }

    private PlayerBase CreateNewPlayer()
    {
        PlayerBase player = PlayerManager.CreateLogic(new BriefAttr()
        {
            m_strRoleName = string.Empty,
            m_bIsBoy = mIsBoy
        }
        );
        return player;
    }

    /// <summary>
    /// The main item comes first, followed by the recommended group. A null entry gives an empty
    /// list.
    /// </summary>
    private List<uint> GetListCloth(CHandbookInfo handbookInfo)
    {
        List<uint> clothList = new List<uint>();
        if (handbookInfo != null)
        {
            clothList.Add(handbookInfo.mItemType);
            clothList.AddRange(handbookInfo.mListRecommendedGroups);
        }
        return clothList;
    }

    /// <summary>
    /// Removing a collect is applied locally and unlocked at once. Adding one waits for
    /// OnGetCollectRes, which raises the count only on success. m_InCollecting blocks repeated
    /// clicks while an add is pending.
    /// </summary>
    private void OnClickCollect()
    {
        if (!m_InCollecting)
        {
            m_InCollecting = true;
            if (mBtnCollect.State)
            {
                Logic.Handbook.HandbookData.ChangeHandbookCollectAmount(mHandbookInfo.mItemType, -1);
                mBtnCollect.SetOptionState(false);
                RequestSetOption(false, OptionType.Collect);
                InitLabel();
                m_InCollecting = false;
            }
            else
            {
                RequestSetOption(!mBtnCollect.State, OptionType.Collect);
            }
        }
    }

    private void OnClickLike()
    {
        // The local count moves by -1 or +1 based on the state before the toggle. The request
        // sends the new state, and then the button flips.
        Logic.Handbook.HandbookData.ChangeHandbookLikeAmount(mHandbookInfo.mItemType, mBtnLike.State ? -1 : 1);
        RequestSetOption(!mBtnLike.State, OptionType.Like);
        mBtnLike.SetOptionState(!mBtnLike.State);
        InitLabel();
    }

    private void OnClickDislike()
    {
        Logic.Handbook.HandbookData.ChangeHandbookDislikeAmount(mHandbookInfo.mItemType, mBtnDislike.State ? -1 : 1);
        RequestSetOption(!mBtnDislike.State, OptionType.Dislike);
        mBtnDislike.SetOptionState(!mBtnDislike.State);
        InitLabel();
    }

    private void OnClickShare()
    {
        PhotoCaptureControl.AutoPhoto();
    }

    private void OnClickHelp()
    {
        // The help label's text is used as the tips key.
        string content = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent(mLabelHelp.text);
        mHandbookUICtrl.ShowHelp(content);
    }

    private void OnClickClose()
    {
        OnHide();
    }

    /// <summary>
    /// The panel's UI camera is removed here because the full view creates its own. OnFullShowBack
    /// rebuilds it when the full view is hidden.
    /// </summary>
    private void OnClickFull()
    {
        if(mPrepareEnd)
        {
            mPlayer.DestroyUIRoleCamera();
            m_FullShow.ShowPlayer(mPlayer, OnFullShowBack);
        }
    }

    /// <summary>
    /// Restores the same camera, target and style setup that the load coroutines apply.
    /// </summary>
    private void OnFullShowBack()
    {
        mPlayer.CreateUIRoleCamera(mPlayerTL.position, mPlayerBR.position, mMainCamera);
        mPlayerControl.TargetPlayer = mPlayer;
        mPlayer.CurrentStyle = PlayerStyleType.Handbook;
    }

    private void RequestSetOption(bool state, OptionType type)
    {
        // Without a shown entry, no request is sent.
        if (mHandbookInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestSetCostumeState
            {
                mHandbookId = mHandbookInfo.mItemType,
                mType = (byte)type,
                mState = state
            });
        }
    }

    void Start()
    {
        // Server replies reach this panel through these handlers for personal state and set-state
        // results.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestCostumePersonalInfo, OnGetClohtPersonInfo);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequestSetCostumeState, OnGetCollectRes);
    }

    private void InitLabel()
    {
        // Counts come from HandbookData, which the vote handlers change locally, so the labels
        // update without a server round trip.
        mLabelCollectAmount.text = AmoutToString(Logic.Handbook.HandbookData.GetCollectmount(mHandbookInfo.mItemType));
        mLabelLikeAmount.text = AmoutToString(Logic.Handbook.HandbookData.GetLikeAmount(mHandbookInfo.mItemType));
        mLabelDislikeAmount.text = AmoutToString(Logic.Handbook.HandbookData.GetDislikeAmount(mHandbookInfo.mItemType));
    }

    void RequstClothPersonalInfo()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestCostumePersonalInfo
        {
            mHandbookId = mHandbookInfo.mItemType
        });
    }

    void OnGetClohtPersonInfo(GameMsgBase msg)
    {
        // Only the button states change here; the counts are left alone.
        GameMsg_S2C_RequestCostumePersonalInfo get = msg as GameMsg_S2C_RequestCostumePersonalInfo;
        if(get != null)
        {
            mBtnCollect.SetOptionState(get.mCollect);
            mBtnLike.SetOptionState(get.mLike);
            mBtnDislike.SetOptionState(get.mDislike);
        }
    }

    private bool m_InCollecting;

    void OnGetCollectRes(GameMsgBase msg)
    {
        // Only replies that arrive while a collect add is pending are handled.
        if (m_InCollecting)
        {
            GameMsg_S2C_RequestSetCostumeState get = msg as GameMsg_S2C_RequestSetCostumeState;
            if (get != null)
            {
                // Error code 1 is treated as success, adding 1 to the count and turning the button
                // on. Any other code is shown as a tip whose key is the prefix plus the code, for
                // example "HandbookUI_CollectError3".
                if(get.mErrorCode == 1)
                {
                    Logic.Handbook.HandbookData.ChangeHandbookCollectAmount(mHandbookInfo.mItemType, 1);
                    mBtnCollect.SetOptionState(true);
                }
                else
                {
                    Logic.Tips.TipsBoxMgr.ShowOKTipsBox(
                        LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("HandbookUI_CollectError" + get.mErrorCode));
                }
                InitLabel();
            }
        }
        // The lock is released after any reply, even one of an unexpected type.
        m_InCollecting = false;
    }

    /// <summary>
    /// 数字转为字符串
    /// </summary>
    private string AmoutToString(int amount)
    {
        // Zero and negative counts show "0". Anything above 99999999, such as 100000000, shows
        // "99999999+".
        if(amount <= 0)
        {
            return "0";
        }
        else if(amount > 99999999)
        {
            return "99999999+";
        }
        else
        {
            return amount.ToString();
        }
    }

    private void OnClickNext()
    {
        if(m_LinkedListNode != null)
        {
            // When there is no next node, Refresh gets null and only logs. SetBtnState hides the
            // button in that case.
            Refresh(m_LinkedListNode.Next);
        }
    }

    private void OnClickPrevious()
    {
        if (m_LinkedListNode != null)
        {
            Refresh(m_LinkedListNode.Previous);
        }
    }

    private void SetBtnState()
    {
        if(m_LinkedListNode != null)
        {
            // Each button is shown only when a neighbour exists in that direction.
            m_BtnPrecious.SetActive(m_LinkedListNode.Previous == null ? false : true);
            m_BtnNext.SetActive(m_LinkedListNode.Next == null ? false : true);
        }
    }

    /// <summary>
    /// Not owned shows the not-owned text. Stackable items show count + unit. Equipment treats
    /// m_nMatune as seconds: -1 or 0 means forever. A positive value shows whole days if at least
    /// one, otherwise hours above 1, otherwise soon-expired. For example, 90000 gives 1 day, 7200
    /// gives 2 hours, and 5000 (1 hour) gives soon-expired. Owned items of any other kind give an
    /// empty string.
    /// </summary>
    private string GetTime(CHandbookInfo info)
    {
        string timeInfo = string.Empty;
        var item = Logic.CommonLogicData.MainPlayer.RoleItem.GetItemByType(info.mItemType);
        if (item == null)
        {
            timeInfo = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("HandbookUI_NoOwned");
        }
        else
        {
            if (item.IsExpandable())
            {
                timeInfo = item.Count +
                    LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Unit");
            }
            else if (item.IsEquip())
            {
                if (item.m_nMatune == -1)
                {
                    timeInfo = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Forever");
                }
                else if (item.m_nMatune > 0)
                {
                    int days = item.m_nMatune / 86400;
                    int hours = item.m_nMatune % 86400 / 3600;
                    if (days > 0)
                    {
                        timeInfo = days +
                            LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Day");
                    }
                    else if (hours > 1)
                    {
                        timeInfo = hours +
                            LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Hour");
                    }
                    else
                    {
                        timeInfo = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("HandbookUI_SoonExpired");
                    }
                }
                else
                {
                    timeInfo = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_Forever");
                }
            }
        }
        return timeInfo;
    }
}
