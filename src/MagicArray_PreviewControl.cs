/*
 * Drives a preview panel for one magic-array index. A level checkbox picks a preview level, and
 * the paged list cells ask this control to send a preview-reward request. Each server reply is
 * matched on index and level before it goes to the requesting cell, together with a page label.
 * Choosing an item builds a preview player model in a coroutine, dresses it with the item's cloth,
 * badge effects or vehicle, and shows it through a UI role camera and a photo capture dock. Calls
 * share the current index and level, a list-initialised flag, the cell that last requested, and
 * the last item dressed, so a repeat preview of that item can reuse the model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.MagicArray;

public class MagicArray_PreviewControl : NetMonoBehaviour
{
    [SerializeField]
    MagicArray_PreviewList m_PreviewList;
    [SerializeField]
    UICheckboxExtern m_CheckboxDefault;
    [SerializeField]
    UILabel m_LabelPage;
    [SerializeField]
    UISprite m_SpriteLoading;
    [SerializeField]
    GameObject m_GoShowArea;
    [SerializeField]
    Transform m_TransPhotoDock;
    [SerializeField]
    Camera m_Camera;
    [SerializeField]
    Transform m_TransTopLeft;
    [SerializeField]
    Transform m_TransButtomRight;
    [SerializeField]
    PlayerScrutinizeControl m_ScrutinizeControl;
    [SerializeField]
    GameObject[] m_GoNeedHide;

    /// <summary>
    /// Sent with every request and compared with every reply.
    /// </summary>
    ushort m_nCurMagicArrayIndex;
    /// <summary>
    /// Set to 3, 2, 1 or 0 by the level checkbox handlers. It is sent with requests, and replies
    /// carrying another level are dropped.
    /// </summary>
    byte m_nCurPreviewLev;
    /// <summary>
    /// Level of the last request sent. When it differs from m_nCurPreviewLev, the next request is
    /// forced to page 0.
    /// </summary>
    byte m_nLastPreviewLev;
    /// <summary>
    /// Page count handed to the list on first initialisation. Every level handler sets it to 2
    /// before use.
    /// </summary>
    int m_nPageCount = 2;
    /// <summary>
    /// Set by the first level handler after InitPreview, which clears it. Pending InitList
    /// coroutines wait on it before touching the cell.
    /// </summary>
    bool m_bListInit;
    /// <summary>
    /// Cell that last requested data. Replies are delivered to it, and it is nulled when that cell
    /// hides.
    /// </summary>
    MagicArray_PreviewUnit m_PreviewUnit;
    PlayerBase m_PlayerModel;
    /// <summary>
    /// Set at the start of ProcDressPlayer and cleared only when it finishes. If the coroutine is
    /// stopped midway, the flag stays set until ClearPreview or the next run.
    /// </summary>
    bool m_bIsProcDress;
    /// <summary>
    /// Item the current model was fully dressed with. RequestPreviewEquip compares it by reference
    /// to skip re-dressing.
    /// </summary>
    CItemInfo m_LastItemInfo;

    /// <summary>
    /// Resets the panel for a new index and marks the list uninitialised. When the default checkbox
    /// is already checked, OnCheckTopLev is called directly to load level 0; otherwise the checkbox
    /// is checked instantly.
    /// </summary>
    public void InitPreview(ushort index)
    {
        m_SpriteLoading.gameObject.SetActive(false);
        m_GoShowArea.SetActive(false);
        m_nCurMagicArrayIndex = index;
        m_bListInit = false;
        if (m_CheckboxDefault.isChecked)
        {
            OnCheckTopLev(true);
        }
        else
        {
            m_CheckboxDefault.CheckedInstantly = true;
        }
    }

    /// <summary>
    /// Tears everything down. It closes the show area and stops every coroutine, including InitList
    /// waits and dressing. It also releases the requesting cell's items and destroys the model.
    /// m_PlayerModel is nulled before DestroyPlayerImmediate, so the field never refers to a model
    /// being destroyed.
    /// </summary>
    public void ClearPreview()
    {
        OnClickCloseShowBtn();
        StopAllCoroutines();
        m_bIsProcDress = false;
        m_LastItemInfo = null;
        m_SpriteLoading.gameObject.SetActive(false);
        m_GoShowArea.SetActive(false);
        if (m_PreviewUnit != null)
        {
            // The cell's OnCellHide also calls DestorySearch, which nulls m_PreviewUnit.
            m_PreviewUnit.OnCellHide();
        }
        if (m_PlayerModel != null)
        {
            m_PlayerModel.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            PlayerBase temp = m_PlayerModel;
            m_PlayerModel = null;
            temp.DestroyPlayerImmediate();
        }
    }

    public void DestorySearch(MagicArray_PreviewUnit previewUnit)
    {
        m_PreviewUnit = null;
    }

    /// <summary>
    /// Called by a cell when it is selected or refreshed. The cell becomes the reply target, and
    /// its page index and page size are requested.
    /// </summary>
    public void RequestSearch(MagicArray_PreviewUnit previewUnit)
    {
        m_PreviewUnit = previewUnit;
        RequestPreciewList(previewUnit.PreviewPage, previewUnit.PreviewCount);
    }

    /// <summary>
    /// A null item is ignored. An item without m_bIsNew on a New package type offers the resource
    /// download instead of a preview. Otherwise the show area and photo capture open. If the same
    /// item object is passed and a model exists, only the camera and scrutinize target are
    /// re-attached.
    /// </summary>
    public void RequestPreviewEquip(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            if (!itemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
            {
                string tips = SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize);
                TipsBoxMgr.ShowYesNoTipsBox(tips, OnDownPackageCallBk, null);
            }
            else
            {
                m_GoShowArea.SetActive(true);
                PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
                if (m_LastItemInfo == itemInfo && m_PlayerModel != null)
                {
                    m_PlayerModel.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera);
                    m_ScrutinizeControl.TargetPlayer = m_PlayerModel;
                    m_PlayerModel.CurrentStyle = PlayerStyleType.Handbook;
                }
                else
                {
                    // Cleared before re-dressing, so a dressing that is cut short leaves no item
                    // matched to the changed model. StopAllCoroutines also cancels any InitList
                    // still waiting.
                    m_LastItemInfo = null;
                    StopAllCoroutines();
                    // Started by name so that OnClickCloseShowBtn can stop it with
                    // StopCoroutine(string).
                    StartCoroutine("ProcDressPlayer", itemInfo);
                }
            }
        }
    }

    /// <summary>
    /// Replies are handled only after this registration.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestPreviewRewardRes, OnGetPreviewReward);
    }

    void OnGetPreviewReward(GameMsgBase msg)
    {
        GameMsg_S2C_RequestPreviewRewardRes reward = (GameMsg_S2C_RequestPreviewRewardRes)msg;
        // Stale replies are dropped. For example, a level-2 reply that arrives after the user
        // switched to level 0 is ignored.
        if (reward.m_nIndex == m_nCurMagicArrayIndex && reward.m_nLevel == m_nCurPreviewLev)
        {
            // The page is not applied until the list is initialised.
            StartCoroutine(InitList(reward.m_nPage, reward.m_nTotalCount, reward.m_ListReward));
        }
    }

    void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }

    /// <summary>
    /// Hides the listed objects while a photo is taken and shrinks the capture view to 0.001 scale;
    /// OnEndPhotoCallback restores both.
    /// </summary>
    void OnStartPhotoCallback()
    {
        for (int i = 0; i < m_GoNeedHide.Length; i++)
        {
            m_GoNeedHide[i].SetActive(false);
        }
        PhotoCaptureControl.ChangeScale(0.001f);
    }

    void OnEndPhotoCallback()
    {
        for (int i = 0; i < m_GoNeedHide.Length; i++)
        {
            m_GoNeedHide[i].SetActive(true);
        }
        PhotoCaptureControl.ChangeScale(1f);
    }

    /// <summary>
    /// The requested page is replaced by 0 when the level changed since the last request. For
    /// example, being on page 1 at level 3 and switching to level 2 sends page 0 for level 2.
    /// </summary>
    void RequestPreciewList(int page, int count)
    {
        GameMsg_C2S_RequestPreviewReward req = new GameMsg_C2S_RequestPreviewReward();
        req.m_nIndex = m_nCurMagicArrayIndex;
        req.m_nLevel = m_nCurPreviewLev;
        if (m_nLastPreviewLev != m_nCurPreviewLev)
        {
            page = 0;
            m_nLastPreviewLev = m_nCurPreviewLev;
        }
        req.m_nPage = page;
        req.m_nCount = count;
        NetworkMgr.SendMsg(req);
    }

    /// <summary>
    /// Waits for the list to initialise, then passes the data to m_PreviewUnit and writes a
    /// one-based page label over the total page count, rounded up with a minimum of 1. For example,
    /// totle 20 with PreviewCount 9 gives 2 full pages plus a remainder of 2, so 3 pages and "1/3"
    /// for page 0. A totle of 0 shows "1/1".
    /// </summary>
    IEnumerator InitList(int page, int totle, List<RewardItemElem> previewList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }
        m_PreviewUnit.InitPreviews(page, totle, previewList);
        int totalPage = totle / m_PreviewUnit.PreviewCount;
        if ((totle % m_PreviewUnit.PreviewCount) > 0)
        {
            totalPage++;
        }
        if (totalPage == 0)
        {
            totalPage = 1;
        }
        m_LabelPage.text = (page + 1).ToString() + "/" + totalPage.ToString();
    }

    /// <summary>
    /// Makes sure a dressable m_PlayerModel exists. A new model takes gender and skin colour from
    /// the main player, or boy with colour 0 when there is none. It then loads physics and the
    /// handbook pose animation and waits until the body is created. A model that survives is
    /// instead reverted to its plain state.
    /// </summary>
    IEnumerator PreparePlayer()
    {
        IEnumerator itor;
        if (m_PlayerModel != null)
        {
            // When called from ProcDressPlayer, m_bIsProcDress is already set, so any existing
            // model is destroyed and rebuilt here.
            if (!m_PlayerModel.BodyCreated || m_bIsProcDress)
            {
                PlayerBase tempPlayer = m_PlayerModel;
                m_PlayerModel = null;
                tempPlayer.DestroyPlayerImmediate();
            }
        }
        if (m_PlayerModel == null)
        {
            BriefAttr tempAttr = new BriefAttr();
            tempAttr.m_strRoleName = "PreviewModel";
            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null)
            {
                tempAttr.m_bIsBoy = gtMainPlayer.RoleAttr.IsBoy;
                tempAttr.m_nSkinColor = gtMainPlayer.RoleAttr.SkinColor;
            }
            else
            {
                tempAttr.m_bIsBoy = true;
                tempAttr.m_nSkinColor = 0;
            }
            m_PlayerModel = PlayerManager.CreateLogic(tempAttr, true);
            itor = m_PlayerModel.CreatePhysics(false, PhysicsType.Player);
            // Nested coroutines are stepped by hand, yielding one frame per step, so they run
            // inside this coroutine and stop with it.
            while (itor.MoveNext())
                yield return null;
            Vector3 tempPos = m_PlayerModel.transform.position;
            // Moves the model to x = -10000, keeping its y and z.
            m_PlayerModel.transform.position = new Vector3(-10000f, tempPos.y, tempPos.z);
            itor = AnimationLoader.LoadHandbookPoseAnimation(tempAttr.m_bIsBoy);
            while (itor.MoveNext())
                yield return null;
            while (!m_PlayerModel.BodyCreated)
            {
                yield return null;
            }
        }
        else
        {
            itor = RevertPlayer();
            while (itor.MoveNext())
                yield return null;
        }
    }

    /// <summary>
    /// Reverts body image, effects, cloth effects and vehicle in that order. Each step runs to
    /// completion before the next starts.
    /// </summary>
    IEnumerator RevertPlayer()
    {
        if (m_PlayerModel != null)
        {
            IEnumerator itor = m_PlayerModel.ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
                yield return null;

            itor = m_PlayerModel.RevertEffectAsync(false);
            while (itor.MoveNext())
                yield return null;

            itor = m_PlayerModel.RevertClothEffectAsync();
            while (itor.MoveNext())
                yield return null;

            itor = m_PlayerModel.RevertVehicleAsync(false);
            while (itor.MoveNext())
                yield return null;
        }
    }

    /// <summary>
    /// Shows the loading sprite and prepares the model, then loads one kind of part. A cloth loads
    /// the body part named by the atlas plus ".clh" at the item's cloth position. A badge loads
    /// each gene as an effect part in turn. A vehicle loads the vehicle mapped from the item type,
    /// and nothing if there is no mapping. The camera is attached and m_LastItemInfo recorded only
    /// after loading, so an interrupted run records no item.
    /// </summary>
    IEnumerator ProcDressPlayer(CItemInfo itemInfo)
    {
        m_bIsProcDress = true;
        IEnumerator itor;
        if (itemInfo != null)
        {
            m_SpriteLoading.gameObject.SetActive(true);
            itor = PreparePlayer();
            while (itor.MoveNext())
                yield return null;

            if (itemInfo.IsCloth())
            {
                string partResName = itemInfo.m_strAtlas + ".clh";
                itor = m_PlayerModel.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), partResName, null, false);
                while (itor.MoveNext())
                    yield return null;
            }
            else if (itemInfo.IsBadge())
            {
                foreach (DictionaryEntry de in itemInfo.m_aGeneMap)
                {
                    GeneInfo geneInfo = (GeneInfo)de.Value;
                    itor = m_PlayerModel.LoadEffectPartAsync(geneInfo.m_nGeneID, geneInfo.m_nParam1, geneInfo.m_nParam2, false);
                    while (itor.MoveNext())
                        yield return null;
                }
            }
            else if (itemInfo.IsVehicle())
            {
                VehicleInfo tempInfo = VehicleMgr.GetVehicleInfoByItemType(itemInfo.m_nType);
                if (tempInfo != null)
                {
                    itor = m_PlayerModel.LoadVehicleAsync(tempInfo.m_nVehicleID, false);
                    while (itor.MoveNext())
                        yield return null;
                }

            }
            m_PlayerModel.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera);
            m_ScrutinizeControl.TargetPlayer = m_PlayerModel;
            m_PlayerModel.CurrentStyle = PlayerStyleType.Handbook;
            m_LastItemInfo = itemInfo;
            m_SpriteLoading.gameObject.SetActive(false);
        }
        m_bIsProcDress = false;
    }

    void OnClickCloseBtn()
    {
        ClearPreview();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops only the dressing coroutine started by name and leaves InitList waits running. The
    /// model is kept, so reopening the same fully dressed item can reuse it.
    /// </summary>
    void OnClickCloseShowBtn()
    {
        this.StopCoroutine("ProcDressPlayer");
        if (m_PlayerModel != null)
        {
            m_PlayerModel.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
        }
        PhotoCaptureControl.DettachPhotoCapture();
        m_SpriteLoading.gameObject.SetActive(false);
        m_GoShowArea.SetActive(false);
    }

    /// <summary>
    /// Acts only when checked and sets level 3. If the list is already initialised, the current
    /// cell is refreshed; the cell then requests again, and the level change forces page 0.
    /// Otherwise the list is initialised with m_nPageCount pages and marked ready, which releases
    /// waiting InitList coroutines.
    /// </summary>
    void OnCheckLowLev(bool isCheck)
    {
        if (isCheck)
        {
            m_nCurPreviewLev = 3;
            if (m_bListInit)
            {
                m_PreviewList.RefreshCurrent();
            }
            else
            {
                m_nPageCount = 2;
                m_PreviewList.ReinitList(m_nPageCount);
                m_bListInit = true;
            }
        }
    }

    /// <summary>
    /// Same as OnCheckLowLev, with level 2.
    /// </summary>
    void OnCheckMidLev(bool isCheck)
    {
        if (isCheck)
        {
            m_nCurPreviewLev = 2;
            if (m_bListInit)
            {
                m_PreviewList.RefreshCurrent();
            }
            else
            {
                m_nPageCount = 2;
                m_PreviewList.ReinitList(m_nPageCount);
                m_bListInit = true;
            }
        }
    }

    /// <summary>
    /// Same as OnCheckLowLev, with level 1.
    /// </summary>
    void OnCheckHighLev(bool isCheck)
    {
        if (isCheck)
        {
            m_nCurPreviewLev = 1;
            if (m_bListInit)
            {
                m_PreviewList.RefreshCurrent();
            }
            else
            {
                m_nPageCount = 2;
                m_PreviewList.ReinitList(m_nPageCount);
                m_bListInit = true;
            }
        }
    }

    /// <summary>
    /// Same as OnCheckLowLev, with level 0. InitPreview calls this directly when the default
    /// checkbox is already checked.
    /// </summary>
    void OnCheckTopLev(bool isCheck)
    {
        if (isCheck)
        {
            m_nCurPreviewLev = 0;
            if (m_bListInit)
            {
                m_PreviewList.RefreshCurrent();
            }
            else
            {
                m_nPageCount = 2;
                m_PreviewList.ReinitList(m_nPageCount);
                m_bListInit = true;
            }
        }
    }
}
