/*
 * Shows a try-on preview of lucky-draw prizes on the main player. ShowPreview saves the player's
 * move type and switches to the default one, opens a UI role camera framed by two corner
 * transforms, starts a MallFitting session and fills the reward list; HidePreview reverses these
 * steps. Clicking an item prize toggles it: if the fitting already shows that clothing slot and
 * type, the item is taken off, otherwise it is put on. Dress, undress and revert each run as a
 * coroutine on MainCoroutine that steps a MallFitting enumerator one frame at a time, while the
 * shared MallFitting keeps the try-on state between clicks.
 */
using UnityEngine;
using LoveDance.Client.Network.SystemSetting;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;

public class LuckDrawUI_Preview : MonoBehaviour {

    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private PlayerScrutinizeControl m_PlayerControl;
    /// <summary>
    /// Top-left and bottom-right corners whose world positions bound the UI role camera created for
    /// the player.
    /// </summary>
    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;

    [SerializeField]
    private LuckDrawUI_RewardList m_RewardList;

    /// <summary>
    /// Move type the player had before ShowPreview, put back by HidePreview.
    /// </summary>
    private PlayerMoveType m_LastPlayerMoveType;

    private PlayerBase m_playerMain;

    /// <summary>
    /// One fitting session reused for every showing: BeginFitting is called in ShowPreview, and
    /// EndFitting once the hide-time revert has finished.
    /// </summary>
    private MallFitting m_MallFitting = new MallFitting();

    /// <summary>
    /// Set when the hide-time revert starts, so HidePreview starts it at most once per ShowPreview.
    /// </summary>
    private bool m_bHasRevert;

    /// <summary>
    /// True while a dress coroutine runs; further dress clicks are dropped until it ends.
    /// </summary>
    private bool m_bProcDressing;

    /// <summary>
    /// Item last sent to be dressed; cleared whenever an item is undressed.
    /// </summary>
    private CItemInfo m_clickedGoods;
    public CItemInfo ClickedGoods
    {
        get { return m_clickedGoods; }
    }

    private void Start()
    {
	}
	
    public void ShowPreview()
    {
        this.gameObject.SetActive(true);
        m_playerMain = CommonLogicData.MainPlayer;
        m_LastPlayerMoveType = m_playerMain.PlayerMoveType;
        m_playerMain.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
        m_playerMain.ChangeClothToTransform(false);

        m_bHasRevert = false;
        _SetShowPlayer(m_playerMain);
        // Runs on this object, so it stops if the preview is deactivated before the list is
        // filled.
        StartCoroutine(m_RewardList.Init());
    }

    public void HidePreview()
    {
        this.gameObject.SetActive(false);

        if (!m_bHasRevert && m_playerMain != null)
        {
            // Started on MainCoroutine rather than here because this object was just deactivated,
            // which would stop a coroutine owned by it. The coroutine sets m_bHasRevert before its
            // first yield, so the flag is already true when this call returns.
            MainCoroutine.mainCoroutine.StartCoroutine(ProcBefroeHideWind());

        }

        if (m_playerMain != null)
        {
            // Restored at once, while the revert started above may still be running over later
            // frames.
            m_playerMain.PlayerMoveType = m_LastPlayerMoveType;
            m_playerMain.DestroyUIRoleCamera();
        }
    }

    /// <summary>
    /// A null player only logs an error; no camera, control target or fitting session is set up.
    /// </summary>
    private void _SetShowPlayer(PlayerBase playerShow)
    {
        if (null != playerShow)
        {
            playerShow.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
            m_PlayerControl.TargetPlayer = playerShow;

            m_MallFitting.BeginFitting(playerShow);
        }
        else
        {
            Debug.LogError("_SetShowPlayer() error: player is null.");
        }
    }

    private IEnumerator ProcBefroeHideWind()
    {
        m_bHasRevert = true;
        LoadingControl.ShowLoading(true);

        // Driving the enumerator by hand advances it one step per frame; whatever it yields is
        // dropped rather than passed to Unity.
        IEnumerator itor = m_MallFitting.Revert(m_playerMain, false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_MallFitting.EndFitting(m_playerMain);

        LoadingControl.ShowLoading(false);
    }

    // 点击恢复按钮
    private void OnClickRevertImage()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(ProcWhileRestore());
    }

    private IEnumerator ProcWhileRestore()
    {
        LoadingControl.ShowLoading(true);

        // Unlike the hide path, no EndFitting follows, so the fitting session stays open.
        IEnumerator itor = m_MallFitting.RevertCurrentPlayer(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingControl.ShowLoading(false);
    }

    // 点击关闭!
    private void OnClickClose()
    {
        HidePreview();
    }

    /// <summary>
    /// A null prize or an item ID unknown to ItemDataMgr does nothing. The check uses the item's
    /// clothing slot and type: clicking an item already worn takes it off, and any other item is
    /// put on.
    /// </summary>
    public void OnClickItem(LuckDrawItemPrize drawItemInfo)
    {
        if (drawItemInfo != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(drawItemInfo.m_ItemElem.m_nItemID);
            if (itemInfo != null)
            {
                if (m_MallFitting.IsCurrentFittingCloth((ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_nType))
                {
                    UndressItem(itemInfo);
                }
                else
                {
                    DressItem(itemInfo);
                }
            }
        }
    }
    // 更衣
    private void DressItem(CItemInfo itemInfo)
    {
        MainCoroutine.mainCoroutine.StartCoroutine(ProcDress(itemInfo));
    }

    private IEnumerator ProcDress(CItemInfo itemInfo)
    {
        // Clicks that arrive while another dress coroutine runs are ignored, not queued.
        if (itemInfo != null && !m_bProcDressing)
        {
            m_bProcDressing = true;

            m_clickedGoods = itemInfo;

            // 时装
            if (itemInfo.IsCloth())
            {
                // With the New package type, an item not flagged m_bIsNew brings up a prompt to
                // download the resource package; the prompt is not waited on, so dressing goes
                // ahead whatever the answer.
                if ((CommonValue.s_PackageType == Package_Type.New) && !m_clickedGoods.m_bIsNew)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize),
                    OnDownPackageCallBk, null);
                }

                IEnumerator itor = ProcDress_Cloth(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // 徽章
            else if (itemInfo.IsBadge())
            {
                IEnumerator itor = ProcDress_Badge(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // Also reached when the item is neither clothing nor badge, which simply releases the
            // flag.
            m_bProcDressing = false;
            yield break;
        }
    }

    // 更换服装
    private IEnumerator ProcDress_Cloth(CItemInfo itemInfo)
    {
        if (null != itemInfo)
        {
            IEnumerator itor = m_MallFitting.TryOnCloth(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private IEnumerator ProcDress_Badge(CItemInfo itemInfo)
    {
        if (null != itemInfo)
        {
            // Badges are tried on by item type, not by item.
            IEnumerator itor = m_MallFitting.TryOnBadge(itemInfo.m_nType);

            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    //  脱装装
    private void UndressItem(CItemInfo itemInfo)
    {
        MainCoroutine.mainCoroutine.StartCoroutine(ProcUndress(itemInfo));
    }

    private IEnumerator ProcUndress(CItemInfo itemInfo)
    {
        m_clickedGoods = null;
        if (itemInfo != null)
        {
            IEnumerator itor = ProcUndressWithoutRefresh(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private IEnumerator ProcUndressWithoutRefresh(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            uint usItemType = itemInfo.m_nType;

            if (itemInfo.IsCloth())
            {
                IEnumerator itor = m_MallFitting.TryOffCloth(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // 徽章
            else if (itemInfo.IsBadge())
            {
                IEnumerator itor = ProcUndress_Badge(usItemType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    private IEnumerator ProcUndress_Badge(uint usItemType)
    {
        int nBadgePos = 0;
        // Takes off whatever badge sits at position 0.
        IEnumerator itor = m_MallFitting.TryOffBadge(nBadgePos);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    // --   ！    资源包相关 ！  -- // 

    private void OnDownPackageCallBk()
    {
        // Yes-button callback of the download prompt shown in ProcDress.
        GlobalFunc.ShowDownloadPackage();
    }

}
