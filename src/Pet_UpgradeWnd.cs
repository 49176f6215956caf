/*
 * Runs the pet upgrade window: it shows the carried or chosen pet as an off-screen 3D model seen
 * through a UI camera, asks the server what the next upgrade costs, and renders those costs. The
 * server's condition reply fills the cached item, magic, money and rate fields. The Show* methods
 * turn those fields into bars, labels and the upgrade button state. A click on upgrade passes
 * through progress, quality, level, confirmation and money checks before DoUpgrade sends the
 * request. A successful reply plays an effect timed in Update, and FinishImproveEffect then
 * redraws the conditions and rebuilds the model.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.SystemSetting;
using System.Collections;
using UnityEngine;

/// <summary>
/// OnShowWnd and OnHideWnd are the window's show and hide hooks, and each one calls the base
/// version after its own work.
/// </summary>
public class Pet_UpgradeWnd : UIWnd
{
    // Use this for initialization
    void Start()
    {
        // Both reply handlers are registered once, for the whole life of the window, so a reply
        // can arrive for any pet; OnGetUpgradeRes compares pet IDs for that reason.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestUpgradeConditionRes, OnGetUpgradeCondition);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestUpgradeRes, OnGetUpgradeRes);
        // onPress fires on both press and release, and OnPressTipsBtn tells them apart by its bool
        // argument.
        UIEventListener.Get(m_BtnTips.gameObject).onPress += OnPressTipsBtn;
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Every time the window opens, the effect is stopped and hidden again, and its duration is
        // recomputed.
        InitUpgradeEffect();

        m_PetListControl.gameObject.SetActive(false);
        m_PetInputNumControl.gameObject.SetActive(false);
        m_PetTipBox.gameObject.SetActive(false);

        // The carried pet is the default choice; null means no pet is carried, and the window then
        // waits for the player to pick one.
        m_PetInfo = PetData.m_PetInfoCurrentCarry;
        if (m_PetInfo != null)
        {
            m_GoChoosePetTips.SetActive(false);
            // The coroutine is stopped by name before it starts, so only one ShowPet runs; the
            // string forms must be paired, because StopCoroutine(string) only stops coroutines
            // started by name.
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            m_LabelPetName.text = m_PetInfo.m_strPetNickname;
            // The condition fields stay as they are until OnGetUpgradeCondition receives the
            // server reply.
            RequestUpgradeCondition(m_PetInfo.m_nPetID);
        }
        else
        {
            m_GoChoosePetTips.SetActive(true);
            m_LabelPetName.text = SystemTips.GetTipsContent("Pet_InfoList_ChoosePet");

            // With no pet, every cached condition is zeroed, so the Show* calls below hide the
            // item and magic panels, disable the upgrade button and clear the rate label.
            m_nItemID = 0;
            m_nItemCount = 0;
            m_nMagicID = 0;
            m_nMagicCount = 0;
            m_nMoneyType = 0;
            m_nMoneyCount = 0;
            m_nBasicSucRate = 0;
            m_nExtraSucRate = 0;
            m_nCurMagicUsed = 0;

            m_bItemEnough = false;
            ShowItemCondition();
            ShowMagicCondition();
            ShowMoneyCondition();
            ShowUpgradeBtn();
            ShowSucRateTips();
            ShowTopQualityTips();
            m_LabelItemName.text = string.Empty;
            m_LabelMagicName.text = string.Empty;
            m_ItemIcon.gameObject.SetActive(false);
            m_MagicIcon.gameObject.SetActive(false);
        }

        base.OnShowWnd(wndData);
    }
    
    public override void OnHideWnd()
    {
        HidePet();
        base.OnHideWnd();
    }

    //升级成功或低一级的动画时间
    private float m_nEffectDuration = 6.0f;
    /// <summary>
    /// Elapsed time counts only while an effect is flagged; after m_nEffectDuration seconds (at
    /// least 6, see InitUpgradeEffect) the effect is finished and the UI is redrawn.
    /// </summary>
    void Update()
    {
        if (m_bPlayUpgradeEffect)
        {
            m_nEffectPassTime += Time.deltaTime;
            if (m_nEffectPassTime >= m_nEffectDuration)
            {
                FinishImproveEffect();
            }
        }
    }

    /// <summary>
    /// Caches the server's upgrade requirements for the selected pet, then redraws every condition
    /// panel from them.
    /// </summary>
    void OnGetUpgradeCondition(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeConditionRes gmUpgradeCondition = (GameMsg_S2C_RequestUpgradeConditionRes)msg;
        m_nItemID = gmUpgradeCondition.m_nUpgradeItemID;
        m_nItemCount = gmUpgradeCondition.m_nUpgradeItemCount;
        m_nMagicID = gmUpgradeCondition.m_nUpgradeMagicID;
        m_nMagicCount = gmUpgradeCondition.m_nUpgradeMagicCount;
        m_nMoneyType = gmUpgradeCondition.m_nUpgradeMoneyType;
        m_nMoneyCount = gmUpgradeCondition.m_nUpgradeMoneyCount;
        m_nBasicSucRate = gmUpgradeCondition.m_nUpgradeSucRate;
        // The chosen magic count goes back to 0 whenever new conditions arrive, so the player must
        // choose it again through the input panel.
        m_nCurMagicUsed = 0;

        m_bItemEnough = false;
        // ShowItemCondition must run before ShowUpgradeBtn, because it is the only step that sets
        // m_bItemEnough.
        ShowItemCondition();
        ShowMagicCondition();
        ShowMoneyCondition();
        ShowUpgradeBtn();
        ShowSucRateTips();
        ShowTopQualityTips();

        ShowUpgradeItem();
    }

    /// <summary>
    /// The success branch runs only when the error type is eUR_Suc and the reply's pet ID matches
    /// the shown pet; every other case redraws the current conditions and shows the tip keyed by
    /// the error type, for example "Pet_UpgradeRes_3" for type 3.
    /// </summary>
    void OnGetUpgradeRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeRes gmUpgradeRes = (GameMsg_S2C_RequestUpgradeRes)msg;
        //冒泡提示
        string strTips = string.Empty;
        if (gmUpgradeRes.m_nErrorType == (byte)UpgradeRes.eUR_Suc && 
            m_PetInfo != null && 
            m_PetInfo.m_nPetID == gmUpgradeRes.m_nUpgradePetID)
        {
            // On success nothing is redrawn here: the new values are only cached, and
            // FinishImproveEffect renders them once the effect time has passed.
            PlayUpgradeEffect();

            // The server's new pet info replaces the shown one, and RefreshPet later rebuilds the
            // model from it.
            m_PetInfo = gmUpgradeRes.m_NewPetInfo;
            m_nItemID = gmUpgradeRes.m_nUpgradeItemID;
            m_nItemCount = gmUpgradeRes.m_nUpgradeItemCount;
            m_nMagicID = gmUpgradeRes.m_nUpgradeMagicID;
            m_nMagicCount = gmUpgradeRes.m_nUpgradeMagicCount;
            m_nMoneyType = gmUpgradeRes.m_nUpgradeMoneyType;
            m_nMoneyCount = gmUpgradeRes.m_nUpgradeMoneyCount;
            m_nBasicSucRate = gmUpgradeRes.m_nUpgradeSucRate;
            m_nCurMagicUsed = 0;
            m_bItemEnough = false;
        }
        else
        {
            ShowItemCondition();
            ShowMagicCondition();
            ShowMoneyCondition();
            ShowUpgradeBtn();
            ShowSucRateTips();
            ShowTopQualityTips();
            strTips = SystemTips.GetTipsContent(string.Format("Pet_UpgradeRes_{0}", gmUpgradeRes.m_nErrorType));
            TipsBoxMgr.ShowOKTipsBox(strTips);
        }
    }

    //宠物信息
    private Pet m_PetModel;
    /// <summary>
    /// The pet being upgraded, or null when none is selected; the Show* methods, the requests and
    /// the model coroutines all read it.
    /// </summary>
    private PetBaseInfo m_PetInfo;
    /// <summary>
    /// The key returned by CreateUIPetCamera; it is needed to destroy that camera and is set to 0
    /// once the camera is gone.
    /// </summary>
    private int m_nPetCameraKey;
    //改善值
    private byte m_nMoneyType;
    /// <summary>
    /// Money and item requirements as the server reports them; an ID of 0 means there is no
    /// requirement of that kind, and the panel is hidden.
    /// </summary>
    private uint m_nMoneyCount;
    private uint m_nItemID;
    private int m_nItemCount;
    private uint m_nMagicID;
    private int m_nMagicCount;

    /// <summary>
    /// Rates are 100 times the percentage bands in ShowSucRateTips, so a basic rate of 5000 reads
    /// as 50.
    /// </summary>
    private int m_nBasicSucRate;
    private int m_nExtraSucRate;
    /// <summary>
    /// The number of magic items the player chose, kept within what is owned and what is required
    /// by RequestUseItem, and sent in DoUpgrade.
    /// </summary>
    private int m_nCurMagicUsed;

    /// <summary>
    /// True only when the player owns at least the required count of the upgrade item; it alone
    /// enables the upgrade button.
    /// </summary>
    private bool m_bItemEnough;
    private bool m_bPlayUpgradeEffect;
    private float m_nEffectPassTime;
    /// <summary>
    /// Makes sure each press sends one press event and one release event to the tips FSM.
    /// </summary>
    private bool m_bIsShowTips = false;

    /************************************************************************/
    /* 发送请求                                                             */
    /************************************************************************/
    void RequestUpgradeCondition(uint petID)
    {
        GameMsg_C2S_RequestUpgradeCondition gmRequestCondition = new GameMsg_C2S_RequestUpgradeCondition();
        gmRequestCondition.m_nUpgradePetID = petID;
        NetworkMgr.SendMsg(gmRequestCondition);

        // Starts waiting, keyed to the reply type that OnGetUpgradeCondition handles.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestUpgradeConditionRes);
    }


    /************************************************************************/
    /* 宠物操作                                                             */
    /************************************************************************/
    void RequestChangePet(PetBaseInfo petInfo)
    {
        // The pet list control calls this when the player picks a pet; a null pick clears the
        // selection and destroys the model.
        m_PetInfo = petInfo;
        if (m_PetInfo != null)
        {
            m_GoChoosePetTips.SetActive(false);
            StopCoroutine("ShowPet");
            StartCoroutine("ShowPet");
            m_LabelPetName.text = m_PetInfo.m_strPetNickname;
            RequestUpgradeCondition(m_PetInfo.m_nPetID);
        }
        else
        {
            m_GoChoosePetTips.SetActive(true);
            HidePet();
            m_LabelPetName.text = SystemTips.GetTipsContent("Pet_InfoList_ChoosePet");
        }
    }

    /************************************************************************/
    /* 显示宠物                                                             */
    /************************************************************************/
    IEnumerator RefreshUpgradeInfo()
    {
        // Started after the success effect ends; it refreshes the icons, rebuilds the model, and
        // only then shows the success tip box with the new pet info.
        IEnumerator itor = null;

        ShowUpgradeItem();

        itor = RefreshPet();
        // Calling MoveNext by hand runs the nested iterator inside this coroutine, one frame per
        // step; any value the nested iterator yields is dropped, so a nested wait instruction
        // would not actually wait.
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_PetTipBox.gameObject.SetActive(true);
        string tempTips = SystemTips.GetTipsContent("Pet_UpgradeRes_Suc");
        m_PetTipBox.InitTipsWithIcon(m_PetInfo, tempTips);
    }

    void ShowUpgradeItem()
    {
        // An item ID of 0 hides the icon and clears the name label; the name labels are cleared
        // only here and in OnShowWnd.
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

        if (m_nMagicID != 0)
        {
            m_MagicIcon.gameObject.SetActive(true);
            m_MagicIcon.InitGlobItem(m_nMagicID);
        }
        else
        {
            m_LabelMagicName.text = string.Empty;
            m_MagicIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces any existing model with a new one built from m_PetInfo and shows loading while it
    /// builds.
    /// </summary>
    IEnumerator ShowPet()
    {
        LoadingControl.ShowLoading(true);
        IEnumerator itor = null;
        if (m_PetModel != null)
        {
            // The camera is destroyed first, and the reference is cleared before DestroyPet is
            // awaited, so HidePet or a later call never touches the model being destroyed.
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
        m_PetModel = Pet.CreatePetLogic(gtPP, CommonLogicData.MainPlayerID);
        itor = m_PetModel.CreatePetPhysics(true);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Vector3 tempPos = m_PetModel.transform.position;
        // Moving the model to x = -10000 keeps it out of the visible scene; only the UI camera,
        // framed between the two anchor transforms, renders it.
        tempPos.x = -10000;
        m_PetModel.transform.position = tempPos;
        m_nPetCameraKey = m_PetModel.CreateUIPetCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.Default), GameLayer.Pet);
        m_PetScrutinizeControl.InitControl(m_PetModel, m_nPetCameraKey);
        // Loading is hidden only when the coroutine finishes; if it is stopped part way, HidePet
        // hides the loading instead.
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// If a model already exists, it is reused: its attributes are re-serialized from the new pet
    /// info and its physics rebuilt, and the camera key is kept; otherwise the model is built the
    /// same way ShowPet builds it.
    /// </summary>
    IEnumerator RefreshPet()
    {
        LoadingControl.ShowLoading(true);
        IEnumerator itor = null;
        if (m_PetModel != null && m_PetModel.PetAttr != null)
        {
            PlayerPet tempPet = PlayerPet.CopyFrom(m_PetInfo);
            m_PetModel.PetAttr.SerializePetAttr(tempPet, 0, false);
            itor = m_PetModel.CreatePetPhysics(true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {     
            //首次创建
            PlayerPet gtPP = PlayerPet.CopyFrom(m_PetInfo);
            m_PetModel = Pet.CreatePetLogic(gtPP, CommonLogicData.MainPlayerID);
            itor = m_PetModel.CreatePetPhysics(true);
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
    /// StopAllCoroutines stops a ShowPet or RefreshPet that is still loading, which would otherwise
    /// leave loading on screen, so loading is turned off here.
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
            // Destruction runs on MainCoroutine, so it still finishes when this window's
            // GameObject is deactivated, which would stop any coroutine owned by the window.
            MainCoroutine.mainCoroutine.StartCoroutine(tempPet.DestroyPet());
        }
    }

    /// <summary>
    /// The input panel calls this with the chosen count, which is cut to the owned count and then
    /// to the required count; asking for 5 while owning 3 with 4 required gives 3.
    /// </summary>
    void RequestUseItem(int count)
    {
        uint itemCount = 0;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleItem != null)
        {
            itemCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(m_nMagicID);
        }

        // If the player owns none of the magic item, the earlier choice is kept and nothing is
        // redrawn.
        if (itemCount != 0)
        {
            if (count > itemCount)
            {
                count = (int)itemCount;
            }
            
            if (count > m_nMagicCount)
            {
                count = m_nMagicCount;
            }

            m_nCurMagicUsed = count;
            ShowMagicCondition();
            ShowSucRateTips();
        }
    }

    /// <summary>
    /// Sets m_bItemEnough and draws the bar at min(owned, required) / required of
    /// m_nMaxItemBarLength; owning 3 of 5 with a maximum of 200 gives a width of 120.
    /// </summary>
    void ShowItemCondition()
    {
        if (m_nItemID != 0)
        {
            m_GoItemCondition.SetActive(true);

            uint itemCount = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                itemCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(m_nItemID);
            }

            float length = 0;
            if (itemCount == 0)
            {
                m_bItemEnough = false;
                m_SpriteItemCountBar.gameObject.SetActive(false);
            }
            else
            {
                // Float division here avoids the integer truncation that would turn any partial
                // count into 0.
                float useCount = itemCount;
                if (useCount >= m_nItemCount)
                {
                    m_bItemEnough = true;
                    useCount = m_nItemCount;
                }
                else
                {
                    m_bItemEnough = false;
                }              

                if (m_nItemCount != 0)
                {
                    length = useCount / m_nItemCount * m_nMaxItemBarLength;
                    m_SpriteItemCountBar.gameObject.SetActive(true);
                    // Only the x scale changes; the y scale of 16 and z scale of 1 are fixed.
                    m_SpriteItemCountBar.transform.localScale = new Vector3(length, 16, 1);
                }
                else
                {
                    m_SpriteItemCountBar.gameObject.SetActive(false);
                    Debug.LogError("Item Count can not be 0");
                }
            }       
            
            if (m_bItemEnough)
            {
                // Both tip keys get the owned count and the required count; only the key changes
                // with sufficiency.
                m_LabelItemCount.text = SystemTips.GetTipsContent("Pet_CountEnough", string.Empty, itemCount.ToString(), m_nItemCount.ToString());
            }
            else
            {
                m_LabelItemCount.text = SystemTips.GetTipsContent("Pet_CountNotEnough", string.Empty, itemCount.ToString(), m_nItemCount.ToString());
            }
        }
        else
        {
            m_bItemEnough = false;
            m_GoItemCondition.SetActive(false);
        }
    }

    /// <summary>
    /// The magic bar and its "used/required" label show the chosen count, not the inventory; a
    /// magic ID of 0 resets the chosen count so DoUpgrade sends 0.
    /// </summary>
    void ShowMagicCondition()
    {
        if (m_nMagicID != 0)
        {
            m_GoMagicCondition.SetActive(true);

            float length = 0;
            if (m_nCurMagicUsed == 0)
            {
                m_SpriteMagicCountBar.gameObject.SetActive(false);
            }
            else
            {
                float useCount = m_nCurMagicUsed;
                if (useCount >= m_nMagicCount)
                {
                    useCount = m_nMagicCount;
                }

                if (m_nMagicCount != 0)
                {
                    length = useCount / m_nMagicCount * m_nMaxMagicBarLength;
                    m_SpriteMagicCountBar.gameObject.SetActive(true);
                    m_SpriteMagicCountBar.transform.localScale = new Vector3(length, 16, 1);
                }
                else
                {
                    m_SpriteMagicCountBar.gameObject.SetActive(false);
                    Debug.LogError("Magic Count can not be 0");
                }
            }

            m_LabelMagicCount.text = m_nCurMagicUsed + "/" + m_nMagicCount;
        }
        else
        {
            m_nCurMagicUsed = 0;
            m_GoMagicCondition.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the currency sprite by money type and colours the cost red when the balance is below
    /// it; a zero balance is always red, even against a cost of 0.
    /// </summary>
    void ShowMoneyCondition()
    {
        if (m_nMoneyType != (byte)MoneyType.None)
        {
            m_GoMoneyCondition.SetActive(true);

            m_LabelMoneyCount.text = m_nMoneyCount.ToString();

            if (m_nMoneyType == (byte)MoneyType.PT)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_M";
            }
            else if (m_nMoneyType == (byte)MoneyType.MindCoin)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_M_bd";
            }
            else if (m_nMoneyType == (byte)MoneyType.GoldCoin)
            {
                m_SpriteMoneySign.spriteName = "shangcheng_quan";
            }

            // The type-to-balance mapping is the same as in CheckMoney: PT uses Pt, MindCoin uses
            // PtBind, GoldCoin uses Money.
            uint mainMoney = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleAttr != null)
            {
                if (m_nMoneyType == (byte)MoneyType.PT)
                {
                    mainMoney = mainPlayer.RoleAttr.Pt;
                }
                else if (m_nMoneyType == (byte)MoneyType.MindCoin)
                {
                    mainMoney = mainPlayer.RoleAttr.PtBind;
                }
                else if (m_nMoneyType == (byte)MoneyType.GoldCoin)
                {
                    mainMoney = mainPlayer.RoleAttr.Money;
                }
            }

            if (mainMoney != 0 && mainMoney >= m_nMoneyCount)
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
    /// Only the upgrade item gates the button; money and magic are checked after the click, in
    /// CheckMoney and RequestUseItem.
    /// </summary>
    void ShowUpgradeBtn()
    {
        if (m_bItemEnough)
        {
            m_BtnUpgrade.isEnabled = true;
        }
        else
        {
            m_BtnUpgrade.isEnabled = false;
        }
    }

    /// <summary>
    /// The extra rate per magic item is m_nParam1 of the first gene entry the magic item's map
    /// enumerates.
    /// </summary>
    void ShowSucRateTips()
    {
        if (m_PetInfo != null)
        {
            CItemInfo ItemInfo = ItemDataMgr.GetByID(m_nMagicID);
            if (ItemInfo != null && ItemInfo.m_aGeneMap.Count > 0)
            {
                foreach (DictionaryEntry sDE in ItemInfo.m_aGeneMap)
                {
                    GeneInfo fGeneInfo = (GeneInfo)sDE.Value;
                    m_nExtraSucRate = fGeneInfo.m_nParam1;
                    break;
                }
            }

            // Example: basic 5000, extra 500 and 4 used give (5000 + 2000) / 100 = 70, which falls
            // in band 3; values below 0 or above 100 match no band and leave the label unchanged.
            float sucRate = (m_nBasicSucRate + m_nExtraSucRate * m_nCurMagicUsed) / 100f;
            if (sucRate >= 0f && sucRate <= 30f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_1");
            }
            else if (sucRate > 30f && sucRate <= 50f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_2");
            }
            else if (sucRate > 50f && sucRate <= 70f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_3");
            }
            else if (sucRate > 70f && sucRate <= 80f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_4");
            }
            else if (sucRate > 80f && sucRate <= 85f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_5");
            }
            else if (sucRate > 85f && sucRate <= 90f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_6");
            }
            else if (sucRate > 90f && sucRate <= 95f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_7");
            }
            else if (sucRate > 95f && sucRate <= 100f)
            {
                m_LabelSucRate.text = SystemTips.GetTipsContent("Pet_Upgrade_SucRate_8");
            }
        }
        else
        {
            m_LabelSucRate.text = string.Empty;
        }
    }

    /// <summary>
    /// Shown when a pet is selected but the server reports no money type and no item, which is how
    /// this window signals the top quality tip.
    /// </summary>
    void ShowTopQualityTips()
    {
        if (m_PetInfo != null && m_nMoneyType == (byte)MoneyType.None && m_nItemID == 0)
        {
            m_LabelTopUpgrade.gameObject.SetActive(true);
        }
        else
        {
            m_LabelTopUpgrade.gameObject.SetActive(false);
        }
    }

    void OnClickCloseBtn()
    {
        // After hiding itself, the window also tells the scene's PetScene, if the current scene
        // has one.
        UIMgr.HideUI(UIID);

        if ( CSceneBehaviour.Current != null )
        {
            PetScene petScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if (petScene != null)
            {
                petScene.CloseUIWnd(UIID);
            }
        }
    }

    void OnClickChoosePetBtn()
    {
        m_PetListControl.gameObject.SetActive(true);
        uint petID = 0;
        if (m_PetInfo != null)
        {
            petID = m_PetInfo.m_nPetID;
        }
        // The current pet ID (0 when none) is passed to the list, with RequestChangePet as the
        // pick callback.
        m_PetListControl.InitPetInfoList(RequestChangePet, petID);
    }

    /// <summary>
    /// Opens the count input only when magic items are required and the item's static data exists;
    /// its maximum is the required count, and its default is set to 0 after it is initialised.
    /// </summary>
    void OnClickAddItemBtn()
    {
        //道具
        int maxNum = m_nMagicCount;
        if (maxNum > 0)
        {
            string contentTips = string.Empty;
            uint itemCount = 0;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                itemCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(m_nMagicID);
            }
            CItemInfo itemInfo = ItemDataMgr.GetByID(m_nMagicID);
            if (itemInfo != null)
            {
                contentTips = SystemTips.GetTipsContent("Pet_InputNum_ItemTips", string.Empty, itemCount.ToString(), itemInfo.m_strName);
                m_PetInputNumControl.gameObject.SetActive(true);
                m_PetInputNumControl.InitInputNum(contentTips, maxNum, m_nCurMagicUsed, RequestUseItem);
                m_PetInputNumControl.SetDefaultNum(0);
            }
        } 
    }

    void OnClickUpgradeBtn()
    {
        if (m_PetInfo != null)
        {
            string tempTips = string.Empty;
            // The upgrade cap comes from the pet's potential data, falling back to the global
            // PetMgr.PetTopUpgrade when no potential entry is found.
            byte topLevel = PetMgr.PetTopUpgrade;
            PetPotentialInfo potential = PetMgr.GetPetPotentialInfoByID(m_PetInfo.m_nPotential);
            if (potential != null)
            {
                topLevel = potential.m_nPetMaxUpgrade;
            }

            // To reach confirmation, progress must be below the cap, quality must be at least the
            // top quality and level must be at its maximum; each failure shows its own tip.
            if (m_PetInfo.m_nPetUpgradeProgress < topLevel)
            {
                if (m_PetInfo.m_nPetQuality >= PetMgr.PetTopQuality)
                {
                    if (m_PetInfo.m_nPetLevel >= m_PetInfo.m_nPetMaxLevel)
                    {
                        DoubleCheckNeedUpgrade();
                    }
                    else
                    {
                        tempTips = SystemTips.GetTipsContent("Pet_Upgrade_NeedLevUp", string.Empty, m_PetInfo.m_nPetMaxLevel.ToString());
                        TipsBoxMgr.ShowOKTipsBox(tempTips);
                    }
                }
                else
                {
                    tempTips = SystemTips.GetTipsContent("Pet_Upgrade_NeedQuality");
                    TipsBoxMgr.ShowOKTipsBox(tempTips);
                }
            }
            else
            {
                // At the cap, the tip says whether the pet is at the global top or only at the
                // lower cap set by its potential.
                if (m_PetInfo.m_nPetUpgradeProgress >= PetMgr.PetTopUpgrade)
                {
                    tempTips = SystemTips.GetTipsContent("Pet_Improve_TopUpgrade");
                }
                else
                {
                    tempTips = SystemTips.GetTipsContent("Pet_Improve_MoreUpgrade");
                }
                TipsBoxMgr.ShowOKTipsBox(tempTips);
            }
        }
    }

    /// <summary>
    /// Builds the confirmation text from the names for the current and next progress, so progress 2
    /// names steps 2 and 3; progress 0 has no current name and uses the one-name message.
    /// </summary>
    void DoubleCheckNeedUpgrade()
    {
        if (m_PetInfo != null)
        {
            string srcName = string.Empty;
            string desName = string.Empty;
            string tempTips = string.Empty;
            byte upgrade = (byte)(m_PetInfo.m_nPetUpgradeProgress + 1);
            desName = PetMgr.GetPetUpgradeName(upgrade);
            if (m_PetInfo.m_nPetUpgradeProgress != 0)
            {
                upgrade = m_PetInfo.m_nPetUpgradeProgress;
                srcName = PetMgr.GetPetUpgradeName(upgrade);
                tempTips = SystemTips.GetTipsContent("Pet_Upgrade_DoubleCheck_2", string.Empty, m_PetInfo.m_strPetNickname, srcName, desName);
            }
            else
            {
                tempTips = SystemTips.GetTipsContent("Pet_Upgrade_DoubleCheck_1", string.Empty, m_PetInfo.m_strPetNickname, desName);
            }
            // Confirming leads to CheckMoney, which is the only way from the upgrade button to
            // DoUpgrade.
            TipsBoxMgr.ShowYesNoTipsBox(tempTips, CheckMoney);
        }
    }

    //检查钱是否足够？
    void CheckMoney()
    {
        // If the balance covers the cost, DoUpgrade runs at once; a PT shortfall offers recharge,
        // and MindCoin or GoldCoin shortfalls show a yes/no box whose yes still calls DoUpgrade.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        uint mainMoney = 0;
        if (mainPlayer != null && mainPlayer.RoleAttr != null )
        {
            if (m_nMoneyType == (byte)MoneyType.PT)
            {
                mainMoney = mainPlayer.RoleAttr.Pt;
            }
            else if (m_nMoneyType == (byte)MoneyType.MindCoin)
            {
                mainMoney = mainPlayer.RoleAttr.PtBind;
            }
            else if (m_nMoneyType == (byte)MoneyType.GoldCoin)
            {
                mainMoney = mainPlayer.RoleAttr.Money;
            }
        }

        if (mainMoney >= m_nMoneyCount)
        {
            DoUpgrade();
        }
        else
        {
            string tempTips = string.Empty;
            // This branch runs only when the balance is below the cost, so the unsigned
            // subtraction cannot wrap.
            uint disMoney = m_nMoneyCount - mainMoney;
            if (m_nMoneyType == (byte)MoneyType.PT)
            {
                RequestRecharge();
            }
            else if (m_nMoneyType == (byte)MoneyType.MindCoin)
            {
                tempTips = SystemTips.GetTipsContent("Pet_NotEnoughMBbind", string.Empty, disMoney.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(tempTips, DoUpgrade);
            }
            else if (m_nMoneyType == (byte)MoneyType.GoldCoin)
            {
                tempTips = SystemTips.GetTipsContent("Pet_NotEnoughGlodCoin", string.Empty, disMoney.ToString());
                TipsBoxMgr.ShowYesNoTipsBox(tempTips, DoUpgrade);
            }
        }
    }

    void RequestRecharge()
    {
        string tipsContent = string.Empty;
        // Recharge is offered only when both the recharge function switch and the charge setting
        // are on; otherwise a plain not-enough-money tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && 
            LoveDance.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            tipsContent = SystemTips.GetTipsContent("Pet_NotEnoughMB");
            string btnContent = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(tipsContent, btnContent, DoRecharge);
        }
        else
        {
            tipsContent = SystemTips.GetTipsContent("Pet_Infomation_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(tipsContent);
        }
    }

    void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// Sends the pet ID and the chosen magic count; unlike RequestUpgradeCondition it starts no
    /// wait, and the reply reaches OnGetUpgradeRes.
    /// </summary>
    void DoUpgrade()
    {
        if (m_PetInfo != null)
        {
            GameMsg_C2S_RequestUpgrade gmUpgrade = new GameMsg_C2S_RequestUpgrade();
            gmUpgrade.m_nUpgradePetID = m_PetInfo.m_nPetID;
            gmUpgrade.m_nMagicUsedCount = m_nCurMagicUsed;
            NetworkMgr.SendMsg(gmUpgrade);
        }
    }


    /************************************************************************/
    /* 改善成功特效                                                         */
    /************************************************************************/
    [SerializeField]
    private GameObject m_GoEffectBlocking;
    [SerializeField]
    private ParticleSystem m_PsPetUpgradeEffect;

    /// <summary>
    /// The duration becomes the largest of its current value, every particle system's duration and
    /// every child animation clip's length; because it is compared with itself each time, it never
    /// drops below 6 and never shrinks across shows.
    /// </summary>
    void InitUpgradeEffect()
    {
        if (m_PsPetUpgradeEffect != null)
        {
            float curTime = m_PsPetUpgradeEffect.duration;
            m_nEffectDuration = Mathf.Max(m_nEffectDuration, curTime);
            ParticleSystem[] particles = m_PsPetUpgradeEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles.Length; i++)
            {
                curTime = particles[i].duration;
                m_nEffectDuration = Mathf.Max(m_nEffectDuration, curTime);
            }

            Animation[] animations = m_PsPetUpgradeEffect.GetComponentsInChildren<Animation>();
            for (int i = 0; i < animations.Length; i++)
            {
                curTime = animations[i].clip.length;
                m_nEffectDuration = Mathf.Max(m_nEffectDuration, curTime);
            }
            // The effect is stopped and deactivated, so it stays hidden until PlayUpgradeEffect.
            m_PsPetUpgradeEffect.Stop(true);
            m_PsPetUpgradeEffect.gameObject.SetActive(false);
        }
        if (m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the effect and the blocking object together, then restarts the timer that Update
    /// checks.
    /// </summary>
    void PlayUpgradeEffect()
    {
        if (m_PsPetUpgradeEffect != null)
        {
            m_PsPetUpgradeEffect.gameObject.SetActive(true);

            m_PsPetUpgradeEffect.Play(true);
        }
        if (m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(true);
        }

        m_bPlayUpgradeEffect = true;
        m_nEffectPassTime = 0;
    }

    /// <summary>
    /// Clears the effect state and redraws the conditions from the values OnGetUpgradeRes cached,
    /// then restarts RefreshUpgradeInfo by name after stopping any running coroutine.
    /// </summary>
    void FinishImproveEffect()
    {
        m_bPlayUpgradeEffect = false;
        m_nEffectPassTime = 0;

        if (m_PsPetUpgradeEffect != null)
        {
            m_PsPetUpgradeEffect.Stop(true);
            m_PsPetUpgradeEffect.gameObject.SetActive(false);
        }
        if (m_GoEffectBlocking != null)
        {
            m_GoEffectBlocking.SetActive(false);
        }

        ShowItemCondition();
        ShowMagicCondition();
        ShowMoneyCondition();
        ShowUpgradeBtn();
        ShowSucRateTips();
        ShowTopQualityTips();

        StopAllCoroutines();
        StartCoroutine("RefreshUpgradeInfo");
    }

    #region 变量

    //tips
    [SerializeField]
    private PlayMakerFSM m_FsmTips;
    //内容
    [SerializeField]
    private Pet_PetInfoListControl m_PetListControl;
    [SerializeField]
    private Pet_InputNumControl m_PetInputNumControl;
    //宠物提示
    [SerializeField]
    private Pet_TipsWithIcon m_PetTipBox;
    //icon
    [SerializeField]
    private GlobUI_GoodsItem m_ItemIcon;
    [SerializeField]
    private GlobUI_GoodsItem m_MagicIcon;
    //道具
    [SerializeField]
    private float m_nMaxItemBarLength;
    [SerializeField]
    private float m_nMaxMagicBarLength;
    [SerializeField]
    private UISprite m_SpriteItemCountBar;
    [SerializeField]
    private UISprite m_SpriteMagicCountBar;
    [SerializeField]
    private UISprite m_SpriteMoneySign;
    [SerializeField]
    private UILabel m_LabelItemName;
    [SerializeField]
    private UILabel m_LabelMagicName;
    [SerializeField]
    private UILabel m_LabelItemCount;
    [SerializeField]
    private UILabel m_LabelMagicCount;
    [SerializeField]
    private UILabel m_LabelMoneyCount;
    [SerializeField]
    private UILabel m_LabelPetName;
    [SerializeField]
    private UILabel m_LabelTopUpgrade;
    [SerializeField]
    private UILabel m_LabelSucRate;
    [SerializeField]
    private UIImageButton m_BtnUpgrade;
    [SerializeField]
    private UIImageButton m_BtnTips;

    [SerializeField]
    private GameObject m_GoItemCondition;
    [SerializeField]
    private GameObject m_GoMagicCondition;
    [SerializeField]
    private GameObject m_GoMoneyCondition;
    [SerializeField]
    private GameObject m_GoChoosePetTips;

    //镜头
    [SerializeField]
    private Transform m_TransTopLeft;
    [SerializeField]
    private Transform m_TransButtomRight;
    //摄影机
    [SerializeField]
    private Camera m_Camera;
    //鉴定控制器
    [SerializeField]
    private PetScrutinizeControl m_PetScrutinizeControl;
    #endregion

    /// <summary>
    /// Press sends "OnPressTips" and release sends "OnReleaseTips" to the FSM, each only once per
    /// state change, so repeated events of the same kind are ignored.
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
