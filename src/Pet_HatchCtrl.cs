/*
 * Runs the pet egg hatching window. It lists the player's eggs in pages through Pet_HatchEggList,
 * previews the chosen egg in the current PetScene, and switches to a result view once an egg is
 * opened. Start registers handlers for three server messages. An item refresh redraws the current
 * page, a successful incubation start clears the list selection, and a successful egg open shows
 * the got-pet view. m_SelectItem holds the chosen egg, and SelectItemIndex exposes its index, or
 * -1 when none is chosen. Pet guide steps are checked when the window shows, when an egg opens and
 * when the new pet is confirmed; a matching step attaches an arrow or broadcasts a guide message,
 * then moves the guide on.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LoveDance.Client;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Pet;
using UnityEngine;

public class Pet_HatchCtrl : UIWnd
{
    [SerializeField]
    private Pet_HatchEggList m_hatchEggList;
    [SerializeField]
    private UILabel m_txtPage;
    [SerializeField]
    private GameObject m_BtnScrollLeft;
    [SerializeField]
    private GameObject m_BtnScrollRight;
    [SerializeField]
    private GameObject[] m_arrOpenEggNodes;
    [SerializeField]
    private GameObject[] m_arrOtherNodes;
    [SerializeField]
    private UILabel m_txtTipsGetPet;
    /// <summary>
    /// Number of eggs per page. MaxPage divides by it, so it must not be zero.
    /// </summary>
    [SerializeField]
    private int m_nItemCount;
    private CItemBase m_SelectItem;
    [SerializeField]
    private Camera m_uiCamera;
    [SerializeField]
    private Transform m_tranFirstDock;
    [SerializeField]
    private Transform m_tranFirstDockTL;
    [SerializeField]
    private Transform m_tranFirstDockBR;
    [SerializeField]
    private Transform m_tranGetPetDock;
    [SerializeField]
    private Transform m_tranGetPetDockTL;
    [SerializeField]
    private Transform m_tranGetPetDockBR;
    [SerializeField]
    private Transform m_tranCloseDock;
    [SerializeField]
    private Transform m_tranCloseDockTL;
    [SerializeField]
    private Transform m_tranCloseDockBR;
    private PetScene m_petScene;

    private void Start()
    {
        this.EnableOpenEggView(false);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, new NetMsgProcessor(this.OnMsg_RefreshItem));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_OpenEggRes, new NetMsgProcessor(this.OnMsg_GetPetOpenEggRes));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Pet_StartIncubationRes, new NetMsgProcessor(this.OnMsg_GetPetStartIncubationRes));
    }

    private void InitHatchWnd()
    {
        this.m_hatchEggList.InitEggList(0);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (CSceneBehaviour.Current != null)
        {
            // The PetScene is looked up each time the window shows; it keeps its old value when
            // there is no current scene.
            this.m_petScene = CSceneBehaviour.Current.GetComponent<PetScene>();
            if (this.m_petScene == null)
            {
                Debug.LogError("Pet_HatchCtrl OnShowWnd, m_petScene can not be null.");
            }
        }
        this.InitHatchWnd();
        this.RefreshPage();
        // Only the first matching guide step acts. For ChooseEgg, the arrow is placed between the
        // screen positions of the first dock's top-left and bottom-right markers.
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.SpeedUpWord))
        {
            Messenger.Broadcast("PetGuide_SpeedUpWord");
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.ChooseEgg);
        }
        else if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.ChooseEgg))
        {
            Vector3 startUIPos = this.m_uiCamera.WorldToScreenPoint(this.m_tranFirstDockTL.position);
            Vector3 lastUIPos = this.m_uiCamera.WorldToScreenPoint(this.m_tranFirstDockBR.position);
            PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_ChooseEgg"), this.m_tranFirstDock, GuideArrowDir.T2B, startUIPos, lastUIPos);
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.ChooseEgg);
        }
        else if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.EggShake))
        {
            Messenger.Broadcast("PetGuide_EggShake");
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.EggShake);
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    private void OnMsg_GetPetStartIncubationRes(GameMsgBase msg)
    {
        GameMsg_S2C_PetStartIncubationRes res = (GameMsg_S2C_PetStartIncubationRes) msg;
        if (res.m_nErrorCode == 0)
        {
            // Clears the highlighted selection in the current unit; m_SelectItem is left as it
            // was.
            this.m_hatchEggList.SelectItem(-1);
        }
    }

    public void OnMsg_GetPetOpenEggRes(GameMsgBase msg)
    {
        GameMsg_S2C_PetOpenEggRes res = (GameMsg_S2C_PetOpenEggRes) msg;
        if (res.m_nErrorCode != 0)
        {
            // A failed open is only logged, with the code shown as an ePetOpenEggRes name.
            Debug.Log("PetScene OnMsg_GetPetOpenEggRes Error = " + ((ePetOpenEggRes) res.m_nErrorCode));
        }
        else
        {
            if (this.m_txtTipsGetPet != null)
            {
                this.m_txtTipsGetPet.text = SystemTips.GetTipsContent("Pet_OpenEggSuc", new string[] { string.Empty, res.m_strPetDefaultName });
            }
            this.EnableOpenEggView(true);
            if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.GetPet))
            {
                PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_GetPet"), this.m_tranGetPetDock, GuideArrowDir.L2R);
                PetGuideData.SendSavePetGuideStep(PetGuideData.PetGuideStep.OpenMyPet);
                PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.GetPet);
            }
        }
    }

    public void EnableOpenEggView(bool isEnable)
    {
        for (int i = 0; i < this.m_arrOpenEggNodes.Length; i++)
        {
            this.m_arrOpenEggNodes[i].SetActive(isEnable);
        }
        for (int j = 0; j < this.m_arrOtherNodes.Length; j++)
        {
            // The other nodes are not deactivated. They are moved to y = 36000 while the open-egg
            // view shows and set back to their local origin when it hides, so their normal
            // position must be that origin.
            this.m_arrOtherNodes[j].transform.localPosition = isEnable ? new Vector3(0f, 36000f, 0f) : Vector3.zero;
        }
    }

    private void OnMsg_RefreshItem(GameMsgBase msg)
    {
        this.m_hatchEggList.RefreshCurrent();
    }

    public void RefreshPage()
    {
        // The page number is shown 1-based: CurPage 0 with 3 pages reads "1/3".
        int num = this.m_hatchEggList.CurPage + 1;
        if (this.m_txtPage != null)
        {
            this.m_txtPage.text = num + "/" + this.MaxPage;
        }
        this.m_BtnScrollLeft.SetActive(this.m_hatchEggList.CurPage != 0);
        // The right button is hidden on the last page and when MaxPage is 0. With no eggs, CurPage
        // 0 differs from -1, but the MaxPage check still hides the button.
        this.m_BtnScrollRight.SetActive((this.m_hatchEggList.CurPage != (this.MaxPage - 1)) && (this.MaxPage != 0));
    }

    public void OnClick_SureGetPet()
    {
        this.EnableOpenEggView(false);
        this.m_SelectItem = null;
        this.m_hatchEggList.SelectItem(-1);
        // Passing null resets the scene preview to no egg.
        MainCoroutine.mainCoroutine.StartCoroutine(this.m_petScene.InitEggPreview(null));
        if (PetGuideData.CheckIsCurrentStepShow(PetGuideData.PetGuideStep.OutIncubator))
        {
            Vector3 startUIPos = this.m_uiCamera.WorldToScreenPoint(this.m_tranCloseDockTL.position);
            Vector3 lastUIPos = this.m_uiCamera.WorldToScreenPoint(this.m_tranCloseDockBR.position);
            PetGuideCtrl.AttachPetGuideArrow(SystemTips.GetTipsContent("PetGuide_NormalClick"), this.m_tranCloseDock, GuideArrowDir.R2L, startUIPos, lastUIPos);
            PetGuideData.SetToNextStep(PetGuideData.PetGuideStep.OpenMyPet);
        }
    }

    public void OnClick_ClickEggList(GameObject itemObj)
    {
        if (this.m_petScene == null)
        {
            Debug.LogError("Pet_HatchCtrl OnClick_ClickEggList ,PetScene Can not be null.");
        }
        else if (this.m_petScene.IsIncubating)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_HatchIsIncubating"), null);
        }
        else
        {
            PetEggGlobItem eggItem = itemObj.GetComponent<PetEggGlobItem>();
            if (eggItem == null)
            {
                Debug.LogError("[Error] obj has no GlobUI_GoodsItem " + itemObj);
            }
            else
            {
                this.m_SelectItem = eggItem.CurItemBase;
                // The item's index is narrowed to short for the list selection.
                this.m_hatchEggList.SelectItem((short) this.m_SelectItem.m_nIndex);
                MainCoroutine.mainCoroutine.StartCoroutine(this.m_petScene.InitEggPreview(this.m_SelectItem));
            }
        }
    }

    public void OnClick_RemoveEgg(GameObject itemObj)
    {
        this.m_SelectItem = null;
        this.m_hatchEggList.SelectItem(-1);
        MainCoroutine.mainCoroutine.StartCoroutine(this.m_petScene.InitEggPreview(null));
    }

    public int ItemCount
    {
        get
        {
            return this.m_nItemCount;
        }
    }

    public short SelectItemIndex
    {
        get
        {
            if (this.m_SelectItem == null)
            {
                return -1;
            }
            return (short) this.m_SelectItem.m_nIndex;
        }
    }

    public int PetEggCount
    {
        get
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer == null)
            {
                return 0;
            }
            if (mainPlayer.RoleItem == null)
            {
                return 0;
            }
            List<CItemBase> petEggList = mainPlayer.RoleItem.GetPetEggList();
            if (petEggList == null)
            {
                return 0;
            }
            return petEggList.Count;
        }
    }

    public int MaxPage
    {
        get
        {
            // Ceiling division: with 6 per page, 7 eggs give (7 + 5) / 6 = 2 pages, 6 eggs give 1,
            // and 0 eggs give 5 / 6 = 0.
            return (this.PetEggCount + this.ItemCount - 1) / this.ItemCount;
        }
    }

    public void OnClick_Close()
    {
        // The window is hidden first, then the current PetScene, if any, is told it closed.
        UIMgr.HideUI(this.UIID);
        if (CSceneBehaviour.Current != null)
        {
            PetScene component = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if (component != null)
            {
                component.CloseUIWnd(this.UIID);
            }
        }
    }
}
