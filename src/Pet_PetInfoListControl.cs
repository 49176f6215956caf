/*
 * Runs a paged list of the player's pets for choosing one, asking the server for each page.
 * InitPetInfoList stores the starting choice and a confirm callback, then builds the grid. A
 * Pet_PetInfoUnit calls RequestSearch, which records that unit and sends a page request.
 * OnSearchResponse handles the list reply: it sets the pet and grid counts in PetData and starts
 * InitList, which waits for initialization, fills the unit, works out page numbers and sets the
 * arrow buttons. Choosing a pet either shows its details or confirms at once; replies to rename,
 * carry changes and grid unlocking refresh the page or show tips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;

public class Pet_PetInfoListControl : NetMonoBehaviour
{
    /// <summary>
    /// Receives the chosen pet on confirm; see OnClickConfirm for when it can be null.
    /// </summary>
    public delegate void OnConfirmCallBack(PetBaseInfo petInfo);


    [SerializeField]
    private Pet_InfomationControl m_PetInfomationControl;
    [SerializeField]
    private Pet_PetInfoListUnlockGrid m_PetUnlockGrid;

    [SerializeField]
    private Pet_PetInfoList m_PetInfoList;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private PetListType m_PetListType;

    [SerializeField]
    private UILabel m_LabelPetGridCount;
    [SerializeField]
    private UIImageButton m_BtnLeftArrow;
    [SerializeField]
    private UIImageButton m_BtnRightArrow;



    /// <summary>
    /// Value passed to the grid on its first build; it is reset to 2 on every InitPetInfoList.
    /// </summary>
    private int m_nPageCount = 2;

    /// <summary>
    /// Set once InitPetInfoList has run; InitList waits for it before filling the unit.
    /// </summary>
    private bool m_bListInit;
    /// <summary>
    /// Unit that made the last page request; list replies that arrive while it is null are dropped.
    /// </summary>
    private Pet_PetInfoUnit m_PetInfoUnit;
    private OnConfirmCallBack m_CallBack;
    /// <summary>
    /// One-based page shown, set by InitList.
    /// </summary>
    private int m_nCurPage;
    private int m_nTotlePage;
    private TweenPosition m_TweenPos;

    private PetBaseInfo m_ChoosedPetInfo;
    /// <summary>
    /// Public so each cell can compare its pet against the current choice when it is laid out.
    /// </summary>
    public uint m_nChoosedPetID;


    public void InitPetInfoList(OnConfirmCallBack callBack, uint curPetID)
    {
        if (m_PetUnlockGrid != null)
        {
            m_PetUnlockGrid.gameObject.SetActive(false);
        }
        // Starts as the caller's current pet, so that pet's cell starts checked and picking it
        // again does nothing.
        m_nChoosedPetID = curPetID;
        m_CallBack = callBack;
        m_nPageCount = 2;
        m_PetInfoList.ReinitList(m_nPageCount);
        m_bListInit = true;
    }

    public void ClearPetInfoList()
    {
        if (m_PetInfoUnit != null)
        {
            m_PetInfoUnit.OnCellHide();
        }
    }

    public void DestorySearch(Pet_PetInfoUnit rankUnit)
    {
        // The argument is not used; the stored unit is dropped whatever it was.
        m_PetInfoUnit = null;
    }

    public void RequestSearch(Pet_PetInfoUnit infoUnit)
    {
        m_PetInfoUnit = infoUnit;
        RequestServerPetInfo(infoUnit.InfoPage, infoUnit.InfoCount);
    }

    public void ChoosePet(PetBaseInfo petInfo)
    {
        // Choosing the pet already chosen is ignored, so there is no second detail view or
        // confirm.
        if (m_nChoosedPetID != petInfo.m_nPetID)
        {
            m_ChoosedPetInfo = petInfo;
            m_nChoosedPetID = petInfo.m_nPetID;
            if (m_PetInfomationControl != null)
            {
                m_PetInfomationControl.ShowPetInfo(petInfo);
            }
            else
            {
                // Without a detail panel, a choice confirms straight away.
                OnClickConfirm();
            }
        }
    }

    public void UnlockGrid()
    {
        if(m_PetUnlockGrid != null)
        {
            m_PetUnlockGrid.gameObject.SetActive(true);
            m_PetUnlockGrid.InitUnlockGrid();
        }
    }

   

    void Start()
    {
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestMyPetListRes, OnSearchResponse);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestChangePetNameRes, OnChangeNameRes);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestUnloadCarryPetRes, OnUnloadCarryPet);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestChangeCarryPetRes, OnChangeCarryPet);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestUnlockPetGridRes, OnUnlockPetGridRes);
    }

   
    private void OnSearchResponse(GameMsgBase msg)
    {
        if (m_PetInfoUnit != null)
        {
            GameMsg_S2C_RequestMyPetListRes rep = msg as GameMsg_S2C_RequestMyPetListRes;
            PetData.m_nMyPetCount = rep.m_nPetCount;
            PetData.m_nPetGridCount = rep.m_nGridCount;
            // The no-pet tip is shown while the page below is still being filled.
            if (m_PetInfomationControl != null && rep.m_nPetCount == 0)
            {
                m_PetInfomationControl.SetNoPetTips();
            }

            int TotalCount = 0;
            // Carry lists count grid slots, not pets. They add one cell for the unlock slot when
            // the server allows unlocking and PetData's count is under the maximum.
            if (m_PetListType == PetListType.FromCarry)
            {
                TotalCount = (int)rep.m_nGridCount;
                if (rep.m_nCanUnlockGrid && PetData.m_nPetGridCount < PetData.m_nPetGridMaxCount)
                {
                    TotalCount += 1;
                }

                if (m_LabelPetGridCount != null)
                {
                    int curpage = rep.m_nCurPage + 1;
                    int pagecount = 8;
                    if(m_PetInfoUnit != null)
                    {
                        pagecount = m_PetInfoUnit.InfoCount;
                    }
                    // Rounds up: 11 cells at 8 per page gives 11 / 8 + 1 = 2 pages, so server page
                    // 0 reads as 1 of 2.
                    int totalpage = TotalCount % pagecount == 0 ? TotalCount / pagecount : TotalCount / pagecount + 1;

                    // An empty list still reports one page.
                    if(totalpage == 0)
                    {
                        totalpage += 1;
                    }
                    
                    // Tip arguments are an empty string, then the current page and the total page.
                    m_LabelPetGridCount.text = SystemTips.GetTipsContent("Pet_InfoList_PetGridCount", new string[] { string.Empty, curpage.ToString(), totalpage.ToString()});
                }
            }
            else
            {
                // Other lists count pets only.
                TotalCount = (int)rep.m_nPetCount;
            }


            StartCoroutine(InitList(
                        rep.m_nCurPage,
                        TotalCount,
                        (int)rep.m_nEmptyCount,
                        rep.m_ListPetInfo
                        ));
        }
    }
    private void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangePetNameRes rep = msg as GameMsg_S2C_RequestChangePetNameRes;
        // Error type 0 means success here and in the other reply handlers; this handler and the
        // carry handlers do nothing on failure.
        if (rep.m_nErrorType == 0)
        {
            if (m_PetInfoUnit != null)
            {
                m_PetInfoUnit.RefreshInfoList_PetName(rep.m_nChangeNamePetID, rep.m_strNewPetName);
            }
        }
    }
    private void OnUnloadCarryPet(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUnloadCarryPetRes rep = msg as GameMsg_S2C_RequestUnloadCarryPetRes;
        if (rep.m_nErrorType == 0)
        {
            // Reload the current page so the carried marker follows the change.
            m_PetInfoList.RefreshCurrent();
        }
    }
    private void OnChangeCarryPet(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeCarryPetRes rep = msg as GameMsg_S2C_RequestChangeCarryPetRes;
        if (rep.m_nErrorType == 0)
        {
            m_PetInfoList.RefreshCurrent();
        }
    }
    private void OnUnlockPetGridRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUnlockPetGridRes rep = msg as GameMsg_S2C_RequestUnlockPetGridRes;
        string temp ;
        if (rep.m_nErrorType == 0)
        {
            if (m_PetUnlockGrid != null)
            {
                m_PetUnlockGrid.gameObject.SetActive(false);
            }
            m_PetInfoList.RefreshCurrent();
            // Tip keys are built from the error code, e.g. code 3 reads
            // "Pet_InfoList_UnlockGridRes_3".
            temp = SystemTips.GetTipsContent("Pet_InfoList_UnlockGridRes_" + rep.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(temp, null);
        }
        else if (rep.m_nErrorType == 1)
        {
            // Code 1 fills its tip with the grid maximum.
            temp = SystemTips.GetTipsContent("Pet_InfoList_UnlockGridRes_" + rep.m_nErrorType.ToString(), new string[] { string.Empty, PetData.m_nPetGridMaxCount.ToString() });
            TipsBoxMgr.ShowOKTipsBox(temp, null);
        }
        else if (rep.m_nErrorType == 2)
        {
            // Code 2 offers recharge only when both the recharge function switch and the charge
            // setting allow it; otherwise it shows a plain not-enough-money tip.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
            &&  SystemSetting.IsOpenCharge()   )
            {
                temp = SystemTips.GetTipsContent("Pet_InfoList_UnlockGridRes_" + rep.m_nErrorType.ToString());
                string btnname = SystemTips.GetTipsContent("Goods_Recharge");
                TipsBoxMgr.ShowYesNoTipsBox(temp, btnname, DoRecharge, null);
            }
            else
            {
                temp = SystemTips.GetTipsContent("Pet_InfoList_NotEnoughMoney");
                TipsBoxMgr.ShowOKTipsBox(temp, null);
            }
        }
        else
        {
            temp = SystemTips.GetTipsContent("Pet_InfoList_UnlockGridRes_" + rep.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(temp, null);
        }
    }

    private void RequestServerPetInfo(int page, int count)
    {
        GameMsg_C2S_RequestMyPetList req = new GameMsg_C2S_RequestMyPetList();
        req.m_nRequestPage = page;
        req.m_nRequestCount = count;
        NetworkMgr.SendMsg(req);
    }

    private void OnClickCloseBtn()
    {
        // Hides the unit's cells and both arrows, then deactivates the whole panel.
        ClearPetInfoList();
        if (m_BtnLeftArrow != null)
        {
            m_BtnLeftArrow.gameObject.SetActive(false);
        }
        if (m_BtnRightArrow != null)
        {
            m_BtnRightArrow.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    private void OnClickConfirm()
    {
        if (m_CallBack != null)
        {
            // m_ChoosedPetInfo is only set by ChoosePet, so confirming before any choice passes
            // whatever it held, which is null on a fresh instance.
            m_CallBack(m_ChoosedPetInfo);
        }
        OnClickCloseBtn();
    }

    private void OnClickLeftBtn()
    {
        // Slides the unit 400 units right over 0.2 seconds, then ShowPreviousPage turns the grid
        // back one page.
        if (m_nCurPage != 1 && m_PetInfoUnit != null)
        {
            m_TweenPos = TweenPosition.Begin(m_PetInfoUnit.gameObject, 0.2f, new Vector3(400, 0, 0));
            m_TweenPos.onFinished = ShowPreviousPage;
        }
    }

    private void OnClickRightBtn()
    {
        // Mirror of the left button; it stops on the last page.
        if (m_nCurPage != m_nTotlePage && m_PetInfoUnit != null)
        {
            m_TweenPos = TweenPosition.Begin(m_PetInfoUnit.gameObject, 0.2f, new Vector3(-400, 0, 0));
            m_TweenPos.onFinished = ShowNextPage;
        }
    }

    void ShowPreviousPage(UITweener tween)
    {
        m_OverlappedGrid.DragPrevious();
        // Releases the grid's press state after the drag call.
        m_OverlappedGrid.Press(false);
    }

    void ShowNextPage(UITweener tween)
    {
        m_OverlappedGrid.DragNext();
        m_OverlappedGrid.Press(false);
    }

    void ArrangeArrowBtn()
    {
        if(m_BtnLeftArrow != null)
        {
            // Arrows hide at the ends: on page 1 of 3 only the right arrow shows, and on a
            // one-page list neither does.
            if(m_nCurPage <= 1)
            {
                m_BtnLeftArrow.gameObject.SetActive(false);
            }
            else
            {
                m_BtnLeftArrow.gameObject.SetActive(true);
            }
        }

        if (m_BtnRightArrow != null)
        {
            if (m_nCurPage >= m_nTotlePage)
            {
                m_BtnRightArrow.gameObject.SetActive(false);
            }
            else
            {
                m_BtnRightArrow.gameObject.SetActive(true);
            }
        }
    }

    void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private IEnumerator InitList(int page, int totle, int empty, List<PetBaseInfo> infoList)
    {
        // Polls each frame until InitPetInfoList has set m_bListInit.
        while (!m_bListInit)
        {
            yield return null;
        }
        IEnumerator itor = m_PetInfoUnit.InitInfoList(page, totle,empty, infoList, m_PetListType);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Server pages are zero-based; m_nCurPage is one-based.
        m_nCurPage = page + 1;
        int tempTotalCount = totle;
        int tempPageCount = m_PetInfoUnit.InfoCount;
        // Rounds up as in OnSearchResponse, e.g. 17 at 8 per page gives 3 pages. InfoCount must be
        // nonzero. Unlike the label, a total of zero gives 0 pages here.
        m_nTotlePage = tempTotalCount % tempPageCount == 0 ? tempTotalCount / tempPageCount : tempTotalCount / tempPageCount + 1;
        ArrangeArrowBtn();
    }

}
