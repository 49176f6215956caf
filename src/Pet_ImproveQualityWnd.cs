/*
 * Drives the pet quality-improvement window: it loads a 3D preview of the selected pet, asks the
 * server what item and money an improvement costs, shows whether the player has enough, and sends
 * the improve request after confirmation prompts. Showing the window or picking a pet from the
 * list starts the ShowPet coroutine and a condition request; OnGetImproveCondition stores the
 * reply in the cost fields and the Show* methods render them. A successful improve reply stores
 * the new pet data and plays an effect timed in Update, and only when it ends does
 * FinishImproveEffect redraw the conditions and refresh the preview and success tip.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;

public class Pet_ImproveQualityWnd : UIWnd
{
	[SerializeField] private Pet_PetInfoListControl m_PetListControl;
    [SerializeField] private Pet_TipsWithIcon m_PetTipBox;
    [SerializeField] private GlobUI_GoodsItem m_ItemIcon;
    /// <summary>
    /// Width the item bar's x scale reaches when the owned count covers the requirement;
    /// ShowItemCondition scales it down proportionally.
    /// </summary>
    [SerializeField] private float m_nMaxItemBarLength;
    [SerializeField] private UISprite m_SpriteItemCountBar;
    [SerializeField] private UISprite m_SpriteMoneySign;
    [SerializeField] private UILabel m_LabelItemName;
    [SerializeField] private UILabel m_LabelItemCount;
    [SerializeField] private UILabel m_LabelMoneyCount;
    [SerializeField] private UILabel m_LabelPetName;
    [SerializeField] private UILabel m_LabelTopQuality;
    [SerializeField] private UIImageButton m_BtnImprove;
    [SerializeField] private UIImageButton m_BtnTips;
    [SerializeField] private PlayMakerFSM m_FsmTips;
   
    [SerializeField] private GameObject m_GoItemCondition;
    [SerializeField] private GameObject m_GoMoneyCondition;
	[SerializeField] private GameObject m_GoChoosePetTips;
	[SerializeField] private GameObject m_GoEffectBlocking;
    [SerializeField] private ParticleSystem m_PsPetImproveEffect;
    [SerializeField] private Transform m_TransTopLeft;
    [SerializeField] private Transform m_TransButtomRight;
    [SerializeField] private Camera m_Camera;
    [SerializeField] private PetScrutinizeControl m_PetScrutinizeControl;

    /// <summary>
    /// Key returned by CreateUIPetCamera and needed to destroy that camera; reset to 0 whenever the
    /// model is dropped.
    /// </summary>
    private int m_nPetCameraKey;  
    private Pet m_PetModel;
    private PetBaseInfo m_PetInfo;
    /// <summary>
    /// Cost fields filled from server replies; a money type of 0 or an item ID of 0 means that
    /// condition is absent and its widget is hidden.
    /// </summary>
    private byte m_nMoneyType;
    private uint m_nMoneyCount;
    private uint m_nItemID;
    private int m_nItemCount;
    /// <summary>
    /// Set only by ShowItemCondition and read by ShowImproveBtn, so ShowItemCondition must run
    /// first wherever both are called.
    /// </summary>
    private bool m_bItemEnough;
    private bool m_bPlayImproveEffect;
    /// <summary>
    /// Lower bound in seconds for the improve effect; InitImproveEffect only ever raises it, so the
    /// value persists and never shrinks across showings.
    /// </summary>
    private float m_nEffectDuration = 4;
    private float m_nEffectPassTime;
    private bool m_bIsShowTips;

    /// <summary>
    /// Measures the effect and hides the pet list and tip box on every show, then works from the
    /// pet currently carried. With a pet, the preview load and condition request start; without
    /// one, every cost field is zeroed so the Show* calls hide the item and money widgets, disable
    /// the button and hide the top-quality label.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        InitImproveEffect();
        m_PetListControl.gameObject.SetActive(false);
        m_PetTipBox.gameObject.SetActive(false);
        m_PetInfo = PetData.m_PetInfoCurrentCarry;
        if (m_PetInfo != null)
        {
            m_GoChoosePetTips.SetActive(false);
            // Stopping by name ends any earlier ShowPet still loading before a fresh one starts;
            // the string form is needed because the coroutine is started by name.
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            m_LabelPetName.text = m_PetInfo.m_strPetNickname;
            RequestImproveCondition(m_PetInfo.m_nPetID);
        }
        else
        {
            m_GoChoosePetTips.SetActive(true);
            m_LabelPetName.text = SystemTips.GetTipsContent("Pet_InfoList_ChoosePet");
            m_nItemID = 0;
            m_nItemCount = 0;
            m_nMoneyType = 0;
            m_nMoneyCount = 0;
            m_bItemEnough = false;
            ShowItemCondition();
            ShowMoneyCondition();
            ShowImproveBtn();
            ShowTopQualityTips();
            m_LabelItemName.text = string.Empty;
            m_ItemIcon.gameObject.SetActive(false);
        }
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Tears down the preview model and its camera before the base class hides the window.
    /// </summary>
    public override void OnHideWnd()
    {
        HidePet();
        base.OnHideWnd();
    }

    /// <summary>
    /// Registers both server reply handlers and the tips button press listener once for this
    /// behaviour's lifetime; the handlers themselves filter by pet ID.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestImproveQualityConditionRes,
                                       OnGetImproveCondition);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestImproveQualityRes,
									   OnGetImproveRes);
        UIEventListener.Get(m_BtnTips.gameObject).onPress += OnPressTipsBtn;
    }

    /// <summary>
    /// Counts elapsed time only while the improve effect plays; once it reaches m_nEffectDuration
    /// the effect is stopped and the window redrawn.
    /// </summary>
    void Update()
    {
        if (m_bPlayImproveEffect)
        {
            m_nEffectPassTime += Time.deltaTime;
            if (m_nEffectPassTime >= m_nEffectDuration)
            {
                FinishImproveEffect();
            }
        }
    }
         
    /// <summary>
    /// Applies a condition reply only when it is for the pet currently shown, so a late reply for a
    /// pet the player has switched away from is ignored. m_bItemEnough is cleared so
    /// ShowItemCondition recomputes it against the new requirement.
    /// </summary>
    void OnGetImproveCondition(GameMsgBase msg)
    {
        GameMsg_S2C_RequestImproveQualityConditionRes res = (GameMsg_S2C_RequestImproveQualityConditionRes)msg;
        if (m_PetInfo != null && res.m_nImprovePetID == m_PetInfo.m_nPetID)
        {
            m_nItemID = res.m_nImproveItemID;
            m_nItemCount = res.m_nImproveItemCount;
            m_nMoneyType = res.m_nImproveMoneyType;
            m_nMoneyCount = res.m_nImproveMoneyCount;
            m_bItemEnough = false;
            ShowItemCondition();
            ShowMoneyCondition();
            ShowImproveBtn();
            ShowTopQualityTips();
            ShowImproveItem();
        }
    }

    /// <summary>
    /// On success the effect starts and the new pet data and next-step costs are stored, but
    /// nothing is redrawn yet; FinishImproveEffect does that once the effect ends. Any other case
    /// redraws from the stored state and shows a tip whose key carries the error type, for example
    /// error 2 reads "Pet_ImproveRes_2".
    /// </summary>
    void OnGetImproveRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestImproveQualityRes res = (GameMsg_S2C_RequestImproveQualityRes)msg;
        string tempTips = string.Empty;
        if (res.m_nErrorType == 0 && m_PetInfo != null && m_PetInfo.m_nPetID == res.m_nImprovePetID)
        {
            PlayImproveEffect();
            m_PetInfo = res.m_NewPetInfo;
            m_nItemID = res.m_nImproveItemID;
            m_nItemCount = res.m_nImproveItemCount;
            m_nMoneyType = res.m_nImproveMoneyType;
            m_nMoneyCount = res.m_nImproveMoneyCount;
            m_bItemEnough = false;
        }
        else
        {
			ShowItemCondition();
			ShowMoneyCondition();
			ShowImproveBtn();
			ShowTopQualityTips();
            tempTips = SystemTips.GetTipsContent("Pet_ImproveRes_" + res.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(tempTips);
        }
    }

    /// <summary>
    /// Sends the condition request for one pet and starts MsgWaitControl waiting on the matching
    /// reply type.
    /// </summary>
    void RequestImproveCondition(uint petID)
    {
        GameMsg_C2S_RequestImproveQualityCondition msg = new GameMsg_C2S_RequestImproveQualityCondition();
        msg.m_nImprovePetID = petID;
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestImproveQualityConditionRes);
    }

    /// <summary>
    /// Callback handed to the pet list in OnClickChoosePetBtn. A non-null pet repeats the loading
    /// path of OnShowWnd; null drops the preview and shows the choose prompt.
    /// </summary>
    void RequestChangePet(PetBaseInfo petInfo)
    {
        m_PetInfo = petInfo;
        if (m_PetInfo != null)
        {
            m_GoChoosePetTips.SetActive(false);
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            m_LabelPetName.text = m_PetInfo.m_strPetNickname;
            RequestImproveCondition(m_PetInfo.m_nPetID);
        }
        else
        {
			m_GoChoosePetTips.SetActive(true);
            HidePet();
            m_LabelPetName.text = SystemTips.GetTipsContent("Pet_InfoList_ChoosePet");
        }
    }

    /// <summary>
    /// Runs after the improve effect: redraws the item icon, steps RefreshPet to completion, then
    /// shows the tip box with the new pet info and the success text. Values yielded by RefreshPet
    /// are not handed to Unity, so each of its steps waits exactly one frame.
    /// </summary>
    IEnumerator RefreshImproveInfo()
    {
        IEnumerator itor = null;
        ShowImproveItem();     
        itor = RefreshPet();
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_PetTipBox.gameObject.SetActive(true);
        string tempTips = SystemTips.GetTipsContent("Pet_ImproveRes_Suc");
        m_PetTipBox.InitTipsWithIcon(m_PetInfo,tempTips);
    }

    /// <summary>
    /// An item ID of 0 hides the icon and clears the item name label.
    /// </summary>
    void ShowImproveItem()
    {
        if (m_nItemID != 0)
        {
            m_ItemIcon.gameObject.SetActive(true);
            m_ItemIcon.InitGlobItem(m_nItemID);
        }
        else
        {
            m_LabelItemName.text = string.Empty;
            m_ItemIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the loading indicator while replacing the preview. The old camera is destroyed and
    /// m_PetModel cleared before the old pet's DestroyPet is stepped, so HidePet skips the model
    /// being destroyed. The new pet is built from a copy of m_PetInfo, waited on until its physics
    /// exist, moved to x -10000, and given a UI camera framed by the two corner transforms, whose
    /// key goes to the scrutinize control.
    /// </summary>
    IEnumerator ShowPet()
    {
        LoadingControl.ShowLoading(true);
        IEnumerator itor = null;
        if (m_PetModel != null)
        {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;

            Pet tempPet = m_PetModel;
            m_PetModel = null;
            itor = tempPet.DestroyPet();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        PlayerPet gtPP = PlayerPet.CopyFrom(m_PetInfo);
        m_PetModel = Pet.CreatePetLogic(gtPP, LoveDance.Client.Logic.CommonLogicData.MainPlayerID);
        itor = m_PetModel.CreatePetPhysics();
        while (itor.MoveNext())
        {
            yield return null;
        }
        Vector3 tempPos = m_PetModel.transform.position;
        tempPos.x = -10000;
        m_PetModel.transform.position = tempPos;
        m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.Default), GameLayer.Pet);
        m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// When a model with attributes exists it is updated in place: the new attributes are
    /// serialized into it and its physics rebuilt, keeping the existing camera key. Otherwise it
    /// builds the model and camera just as ShowPet does.
    /// </summary>
    IEnumerator RefreshPet()
    {
        LoadingControl.ShowLoading(true);
        IEnumerator itor = null;
        if (m_PetModel != null && m_PetModel.PetAttr != null)
        {
            PlayerPet tempPet = PlayerPet.CopyFrom(m_PetInfo);
			m_PetModel.PetAttr.SerializePetAttr(tempPet);
			itor = m_PetModel.CreatePetPhysics();
			while (itor.MoveNext())
			{
				yield return null;
			}
        }
        else
        {
            PlayerPet gtPP = PlayerPet.CopyFrom(m_PetInfo);
            m_PetModel = Pet.CreatePetLogic(gtPP, LoveDance.Client.Logic.CommonLogicData.MainPlayerID);
            itor = m_PetModel.CreatePetPhysics();
            while (itor.MoveNext())
            {
                yield return null;
            }
            Vector3 tempPos = m_PetModel.transform.position;
            tempPos.x = -10000;
            m_PetModel.transform.position = tempPos;
            m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.Default), GameLayer.Pet);
            m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
        }
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// StopAllCoroutines cancels any pet load in progress, which then never reaches its own
    /// ShowLoading(false), so the indicator is hidden here. DestroyPet runs on MainCoroutine
    /// instead of this behaviour, whose coroutines were just stopped.
    /// </summary>
    void HidePet()
    {
        if (m_PetModel != null)
        {
            m_PetModel.DestroyUIPetCamera(m_nPetCameraKey);
            m_nPetCameraKey = 0;
            Pet tempPet = m_PetModel;
            m_PetModel = null;
            StopAllCoroutines();
            LoadingControl.ShowLoading(false);
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
    }

    /// <summary>
    /// With an item requirement, compares the owned count with m_nItemCount, sets m_bItemEnough,
    /// sizes the progress bar and writes the count label. The bar is hidden when nothing is owned
    /// or when the requirement is 0.
    /// </summary>
    void ShowItemCondition()
    {
        if (m_nItemID != 0)
        {
            m_GoItemCondition.SetActive(true);
            uint haveCount = 0;
            PlayerBase mainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                haveCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(m_nItemID);
            }
            float sliderProgress = 0;
            if (haveCount == 0)
            {
                m_bItemEnough = false;  
                m_SpriteItemCountBar.gameObject.SetActive(false);              
            }
            else
            {
                // Example: with 3 owned of 5 needed and a maximum length of 200, the bar's x scale
                // is 3 / 5 * 200 = 120; owning 7 clamps showCount to 5 and gives the full 200.
                // showCount is a float so the division keeps the fraction.
                float showCount = haveCount;
                if (showCount >= m_nItemCount)
                {
                    m_bItemEnough = true;
                    showCount = m_nItemCount;
                }
                else
                {
                    m_bItemEnough = false;                   
                }
                if (m_nItemCount != 0)
                {
                    sliderProgress = showCount / m_nItemCount * m_nMaxItemBarLength;
                    m_SpriteItemCountBar.gameObject.SetActive(true);
                    m_SpriteItemCountBar.transform.localScale = new Vector3(sliderProgress, 16, 1);
                }
                else
                {
                    m_SpriteItemCountBar.gameObject.SetActive(false);
                    Debug.LogError("Item Count can not be 0");
                }
            }
            if (m_bItemEnough)
            {
                // The label shows the real owned count, not the clamped one, next to the required
                // count.
                m_LabelItemCount.text = SystemTips.GetTipsContent("Pet_CountEnough", new string[] { string.Empty, haveCount.ToString(), m_nItemCount.ToString() });
            }
            else
            {
                m_LabelItemCount.text = SystemTips.GetTipsContent("Pet_CountNotEnough", new string[] { string.Empty, haveCount.ToString(), m_nItemCount.ToString() });
            }
        }
        else
        {
            m_bItemEnough = false;
            m_GoItemCondition.SetActive(false);
        }
    }

    /// <summary>
    /// Selects the currency sign by type and reads the matching balance: type 1 uses Pt, 3 PtBind
    /// and 2 Money. The amount is white only when the balance is non-zero and covers the cost,
    /// otherwise red.
    /// </summary>
    void ShowMoneyCondition()
    {
        if (m_nMoneyType != 0)
        {
            m_GoMoneyCondition.SetActive(true);
            m_LabelMoneyCount.text = m_nMoneyCount.ToString();
            if (m_nMoneyType == 1)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_M";
            }
            else if (m_nMoneyType == 3)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_M_bd";
            }
            else if (m_nMoneyType == 2)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_quan";
            }

            uint haveMoney = 0;
            PlayerBase mainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleAttr != null)
            {
                if (m_nMoneyType == 1)
                {
                    haveMoney = mainPlayer.RoleAttr.Pt;
                }
                else if (m_nMoneyType == 3)
                {
                    haveMoney = mainPlayer.RoleAttr.PtBind;
                }
                else if (m_nMoneyType == 2)
                {
                    haveMoney = mainPlayer.RoleAttr.Money;
                }
            }
            if (haveMoney != 0 && haveMoney >= m_nMoneyCount)
            {
                m_LabelMoneyCount.color = Color.white;
            }
            else
            {
                m_LabelMoneyCount.color = Color.red;
            }
        }
        else
        {
            m_GoMoneyCondition.SetActive(false);
        }
    }

    /// <summary>
    /// Only the item condition enables the button; money is checked later in CheckMoney.
    /// </summary>
    void ShowImproveBtn()
    {
        if (m_bItemEnough)
        {
            m_BtnImprove.isEnabled = true;
        }
        else
        {
            m_BtnImprove.isEnabled = false;
        }
    }

    /// <summary>
    /// The label shows only when a pet is selected and the last reply asked for neither item nor
    /// money.
    /// </summary>
    void ShowTopQualityTips()
    {
        if (m_PetInfo != null && m_nMoneyType == 0 && m_nItemID == 0)
        {
            m_LabelTopQuality.gameObject.SetActive(true);
        }
        else
        {
            m_LabelTopQuality.gameObject.SetActive(false);
        }      
    }

    /// <summary>
    /// Hides this window and, when the current scene carries a PetScene, lets it close the window
    /// by ID too.
    /// </summary>
    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
        if (CSceneBehaviour.Current != null)
        {
            PetScene tempScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if (tempScene != null)
            {
                tempScene.CloseUIWnd(UIID);
            }
        }
    }

    /// <summary>
    /// Opens the pet list with the current pet's ID, or 0 when none is selected, and
    /// RequestChangePet as the selection callback.
    /// </summary>
    void OnClickChoosePetBtn()
    {
        m_PetListControl.gameObject.SetActive(true);
        uint petID = 0;
        if (m_PetInfo != null)
        {
            petID = m_PetInfo.m_nPetID;
        }
        m_PetListControl.InitPetInfoList(RequestChangePet, petID);
    }

    /// <summary>
    /// The quality cap starts at PetMgr.PetTopQuality and is replaced by the pet potential's own
    /// maximum when that lookup succeeds. Example: quality 2 under a potential cap of 3 at level 30
    /// of max 30 goes on to the confirmation; at level 20 the player is told which level is needed.
    /// </summary>
    void OnClickImproveBtn()
    {
        if (m_PetInfo != null)
        {
            string tempTips = string.Empty;
            byte topQuality = PetMgr.PetTopQuality;
            PetPotentialInfo tempInfo = PetMgr.GetPetPotentialInfoByID(m_PetInfo.m_nPotential);
            if (tempInfo != null)
            {
                topQuality = tempInfo.m_nPetMaxQuality;
            }
            if (m_PetInfo.m_nPetQuality < topQuality)//没有达到品质上限
            {
                if (m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)//达到最大可提升品质等级(满级)
                {
                    DoubleCheckNeedImprove();
                }
                else//还未满级
                {
                    tempTips = SystemTips.GetTipsContent("Pet_Improve_NeedLevUp", new string[] { string.Empty, m_PetInfo.m_nPetMaxLevel.ToString() });
                    TipsBoxMgr.ShowOKTipsBox(tempTips);
                }
            }
            else//品质已达到上限
            {
                if (m_PetInfo.m_nPetQuality >= PetMgr.PetTopQuality)//品质已达到最高
                {
                    tempTips = SystemTips.GetTipsContent("Pet_Improve_TopQuality", new string[] { string.Empty, m_PetInfo.m_nPetMaxLevel.ToString() });
                }
                else//品质未达到最高,但已达到玩家自己提升的上限
                {
                    tempTips = SystemTips.GetTipsContent("Pet_Improve_MoreQuality", new string[] { string.Empty, m_PetInfo.m_nPetMaxLevel.ToString() });
                }
                TipsBoxMgr.ShowOKTipsBox(tempTips);
            }
        }
    }

    /// <summary>
    /// The prompt names the next quality, current plus one. A pet at quality 0 gets the one-name
    /// variant; otherwise both names are shown, so quality 2 shows the names for 2 and 3.
    /// Confirming calls CheckMoney.
    /// </summary>
    void DoubleCheckNeedImprove()
    {
        if (m_PetInfo != null)
        {
            string oldQuality = string.Empty;
            string NewQuality = string.Empty;
            string tipsDoubleCheck = string.Empty;
            byte quality = (byte)(m_PetInfo.m_nPetQuality + 1);
            NewQuality = PetMgr.GetPetQualityName(quality);          
            if (m_PetInfo.m_nPetQuality != 0)
            {
                quality = m_PetInfo.m_nPetQuality;
                oldQuality = PetMgr.GetPetQualityName(quality);
                tipsDoubleCheck = SystemTips.GetTipsContent("Pet_Improve_DoubleCheck_2", new string[] { string.Empty, m_PetInfo.m_strPetNickname, oldQuality, NewQuality });
            }
            else
            {
                tipsDoubleCheck = SystemTips.GetTipsContent("Pet_Improve_DoubleCheck_1", new string[] { string.Empty, m_PetInfo.m_strPetNickname, NewQuality });
            }
            TipsBoxMgr.ShowYesNoTipsBox(tipsDoubleCheck, CheckMoney);
        }
    }

    /// <summary>
    /// Compares the balance for m_nMoneyType with the stored cost; if it covers the cost, the
    /// request is sent at once.
    /// </summary>
    void CheckMoney()
    {
        uint haveMoney = 0;
        PlayerBase mainPlayer = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            if (m_nMoneyType == 1)
            {
                haveMoney = mainPlayer.RoleAttr.Pt;
            }
            else if (m_nMoneyType == 3)
            {
                haveMoney = mainPlayer.RoleAttr.PtBind;
            }
            else if (m_nMoneyType == 2)
            {
                haveMoney = mainPlayer.RoleAttr.Money;
            }
        }
        if (haveMoney >= m_nMoneyCount)
        {
            DoImprove();
        }
        else
        {
            string tipsNotEnough = string.Empty;
            // The subtraction cannot wrap because this branch runs only when haveMoney is below
            // m_nMoneyCount; cost 100 with 60 held gives 40.
            uint nLackMoney = m_nMoneyCount - haveMoney;
            if (m_nMoneyType == 1)
            {
                // Type 1 shortfalls go to the recharge prompt instead of an improve confirmation.
                RequestRecharge();
            }
            else if (m_nMoneyType == 3)
            {
				// For types 3 and 2 the shortfall is shown, and confirming still sends the improve
				// request through DoImprove.
				tipsNotEnough = SystemTips.GetTipsContent("Pet_NotEnoughMBbind", new string[] { string.Empty, nLackMoney.ToString() });
                TipsBoxMgr.ShowYesNoTipsBox(tipsNotEnough, DoImprove);
            }
            else if (m_nMoneyType == 2)
            {
                tipsNotEnough = SystemTips.GetTipsContent("Pet_NotEnoughGlodCoin", new string[] { string.Empty,nLackMoney.ToString() });
                TipsBoxMgr.ShowYesNoTipsBox(tipsNotEnough, DoImprove);
            }
        }     
    }

	/// <summary>
	/// Offers a recharge only when the recharge function switch and the charge setting are both on;
	/// otherwise a plain OK notice is shown.
	/// </summary>
	void RequestRecharge()
	{
		string tipsNotEnough = string.Empty;
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
		{
			tipsNotEnough = SystemTips.GetTipsContent("Pet_NotEnoughMB");
			string tipsRecharge = SystemTips.GetTipsContent("Goods_Recharge");
			TipsBoxMgr.ShowYesNoTipsBox(tipsNotEnough, tipsRecharge, DoRecharge);
		}
		else
        {
            tipsNotEnough = SystemTips.GetTipsContent("Pet_Infomation_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(tipsNotEnough);
        }
	}

	void DoRecharge()
	{
		MainLogic.RequestRecharge();
	}

    /// <summary>
    /// Sends the improve request for the current pet, answered in OnGetImproveRes; no wait
    /// indicator is started here.
    /// </summary>
    void DoImprove()
    {
        if (m_PetInfo != null)
        {
            GameMsg_C2S_RequestImproveQuality msg = new GameMsg_C2S_RequestImproveQuality();
            msg.m_nImprovePetID = m_PetInfo.m_nPetID;
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Sets the effect duration to the longest of the current value, the root particle system,
    /// every child particle system and every child animation clip. Example: starting from 4 with a
    /// 2.5 second particle and a 5 second clip gives 5. The effect and the input blocker are then
    /// hidden.
    /// </summary>
    void InitImproveEffect()
    {
        if (m_PsPetImproveEffect != null)
        {
            float checkTime = m_PsPetImproveEffect.duration;
            m_nEffectDuration = Mathf.Max(m_nEffectDuration, checkTime);
            ParticleSystem[] allPS = m_PsPetImproveEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < allPS.Length; i++)
            {
                checkTime = allPS[i].duration;
                m_nEffectDuration = Mathf.Max(m_nEffectDuration, checkTime);
            }
            Animation[] allAnimation = m_PsPetImproveEffect.GetComponentsInChildren<Animation>();
            for (int i = 0; i < allAnimation.Length; i++)
            {
                checkTime = allAnimation[i].clip.length;
                m_nEffectDuration = Mathf.Max(m_nEffectDuration, checkTime);
            }
            m_PsPetImproveEffect.gameObject.SetActive(false);
        }
        if (m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the effect and blocker and restarts the timer that Update advances.
    /// </summary>
    void PlayImproveEffect()
    {
        if (m_PsPetImproveEffect != null)
        {
            m_PsPetImproveEffect.gameObject.SetActive(true);
        }
        if (m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(true);
        }
        m_bPlayImproveEffect = true;
        m_nEffectPassTime = 0;
    }

    /// <summary>
    /// Redraws the conditions from the values stored by OnGetImproveRes, with ShowItemCondition
    /// before ShowImproveBtn, then stops any running coroutine so the preview refresh starts alone.
    /// </summary>
    void FinishImproveEffect()
    {
        m_bPlayImproveEffect = false;
        m_nEffectPassTime = 0;
        if (m_PsPetImproveEffect != null)
        {
            m_PsPetImproveEffect.gameObject.SetActive(false);
        }
        if (m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(false);
        }
        ShowItemCondition();
        ShowMoneyCondition();
        ShowImproveBtn();
        ShowTopQualityTips();
        StopAllCoroutines();
        StartCoroutine("RefreshImproveInfo");
    }

    /// <summary>
    /// m_bIsShowTips makes each press and release reach the FSM once per transition, so repeated
    /// press or release events send nothing more.
    /// </summary>
    void OnPressTipsBtn(GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (!m_bIsShowTips)
            {
                m_bIsShowTips = true;
                m_FsmTips.SendEvent("OnPressTips");
            }
        }
        else
        {
            if (m_bIsShowTips)
            {
                m_bIsShowTips = false;
                m_FsmTips.SendEvent("OnReleaseTips");
            }
        }
    }
}
