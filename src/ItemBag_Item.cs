/*
 * Drives one item cell in the bag: it shows the item's name, its remaining validity or stack
 * count, a cool-down fill, cloth-effect badges and the buttons for the current mode. The caller
 * passes the item, the shared ItemBagControl and a 1-based grid index to InitBagItem, which stores
 * them and runs RefreshItemData, RefreshItemState, RefreshClothEffect and RefreshCoolDown in that
 * order. RefreshItemDetialInfo reruns the same chain on the stored item. Update re-renders the
 * validity text every 30 seconds and redraws the cool-down fill each frame while a cool-down runs.
 * Arrange mode, fitting state and guide steps are all read from the control, and item clicks,
 * presses and drags are forwarded to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Itembag;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.CoolDownData;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.NewGuide;

public class ItemBag_Item : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem m_Item;

    [SerializeField]
    private UILabel m_ItemName;

    [SerializeField]
    private UILabel m_ValidTime;

    [SerializeField]
    private PlayMakerFSM m_ItemFSM;

    [SerializeField]
    private GameObject m_buttonDetail;

    [SerializeField]
    private GameObject m_buttonRenewal;

    [SerializeField]
    private GameObject m_GoCoolDown;

    [SerializeField]
    private UISprite m_SpriteCoolDown;

    [SerializeField]
    private Transform m_NewGuideDock;

    [SerializeField]
    private Transform m_NewGuideDockTL;

    [SerializeField]
    private Transform m_NewGuideDockBR;

    [SerializeField]
    private GameObject m_EffectGo;

    [SerializeField]
    private UISprite m_SpriteEffectType;

    [SerializeField]
    private UISprite m_SpriteEffectLevel;

    [SerializeField]
    private GameObject m_BtnReplace;

    [SerializeField]
    private GameObject m_BtnLevelUp;

    [SerializeField]
    private GameObject m_BtnToStore;

    [SerializeField]
    private GameObject m_BtnCancel;

    [SerializeField]
    private GameObject m_BtnHasEquip;

    [SerializeField]
    private GameObject m_BtnHasCollocation;

    [SerializeField]
    private GameObject m_BtnDefaultCloth;

    [SerializeField]
    private GameObject m_Mask;

    [SerializeField]
    private Animation m_SwingAni;

    [SerializeField]
    private ArrangeTween m_ArrangeTween;

    [SerializeField]
    private Transform m_GuideNodeBtnToStore;

    [SerializeField]
    private Transform m_GuideNodeBtn;

    /// <summary>
    /// Seconds gathered since the validity text was last redrawn; InitBagItem and
    /// RefreshItemDetialInfo reset it to 0.
    /// </summary>
    private float m_fElapseTime;

    //物品数据
    private CItemBase m_ItemBase;
    /// <summary>
    /// Shared bag controller set in InitBagItem; RefreshItemState and ShowBagGuide dereference it
    /// without a null check for cloth and guide items, so it must be set before they run.
    /// </summary>
    private ItemBagControl mItemBagControl;

    /// <summary>
    /// True only while an expandable item has cool-down time left; RefreshCoolDown sets it and
    /// CloseCoolDown clears it, and Update polls only while it is true.
    /// </summary>
    private bool m_bNeedCooldown;
    private int m_CooldownTime;
    private ushort m_nItemCoolDownType;

    /// <summary>
    /// Only recomputed in arrange mode for items that are neither equipped nor in a collocation;
    /// otherwise it keeps its last value.
    /// </summary>
    private bool mCanRevoke;

    /// <summary>
    /// Arrange flag as of the last init or refresh, so RefreshItemDetialInfo can detect arrange
    /// mode switching on.
    /// </summary>
    private bool mInArrange;
    /// <summary>
    /// 1-based position of this cell within its page, used only to choose the guide arrow
    /// direction.
    /// </summary>
    private int mGridIndex;

    public CItemBase BagUnitItem{
        get{
            return m_ItemBase;
        }
    }

    public bool InCoolDown{
        get{
            return m_bNeedCooldown;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
    
    void Update()
    {
        // minites counts whole 30-second blocks: at 61.2 s it is 2, so 60 s are subtracted, 1.2 s
        // carry over, and the text is redrawn once.
        m_fElapseTime += Time.deltaTime;
        int minites = (int)(m_fElapseTime / 30.0f);
        if (minites > 0 && m_ItemBase != null)
        {
            int temp = 30 * minites;
            m_fElapseTime -= temp;
            RefreshItemData(m_ItemBase);
        }

        // Remaining time is re-read from CoolDownData every frame; SetCoolDownSprite hides the
        // overlay once it reaches 0.
        if (m_bNeedCooldown)
        {
            m_CooldownTime = CoolDownData.GetCoolDownTime(m_nItemCoolDownType);
            SetCoolDownSprite(m_CooldownTime);
        }
    }
    
    private void OnClickDetail()
    {
        // Cloth with a non-zero effect id opens the effect detail panel; every other item shows
        // its intro text in an OK box.
        if (m_ItemBase.IsCloth() && mItemBagControl != null)
        {
            CEquipItem clothItem = m_ItemBase as CEquipItem;
            if (clothItem != null && clothItem.m_EffectId != 0)
            {
                mItemBagControl.EffectEquipDetailCtrl.Show(clothItem);
                return;
            }
        }

        TipsBoxMgr.ShowOKTipsBox(m_ItemBase.ItemInfo.m_strIntro, null);
    }
    
    //续费
    private void OnClickRenewal()
    {
        // Confirming the yes/no box calls AddMeToCart; declining does nothing.
        TipsBoxMgr.ShowYesNoTipsBox(m_ItemBase.ItemInfo.m_strIntro, SystemTips.GetTipsContent("All_Renewal" ),  AddMeToCart, null);
    }
    
    //续费--到商城
    private void AddMeToCart()
    {
        // Opens the mall cart with this item's type as its only entry.
        int cartType = (int)CartControl.CartType.CT_Mall;
        List<uint> buyItemList = new List<uint>();
        buyItemList.Add( BagUnitItem.ItemInfo.m_nType );

        CartControl.CallMallCart( (CartControl.CartType)cartType, buyItemList );
    }
    
    //初始化背包物品
    public void InitBagItem(CItemBase itemBase, ItemBagControl control, int index)
    {
        // Stopping the tween first keeps a reused cell from carrying over an animation, and the
        // arrange flag recorded here is what RefreshItemDetialInfo compares against later.
        mGridIndex = index;
        m_ArrangeTween.Stop();
        mInArrange = InArrange();
        m_ItemBase = itemBase;
        mItemBagControl = control;

        m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);

        //判断是否是折扣物品
        bool isDiscount = false;
        // Renewal replaces detail when the item type is sold in the mall, except for equipment
        // with a negative m_nMatune such as -1 (forever). RefreshItemState then hides both buttons
        // in arrange mode.
        MallGood mallGoodInfo = MallGoodsData.GetMallGoods(itemBase.ItemInfo.m_nType);
        if (mallGoodInfo != null)
        {
            isDiscount = true;
            if (itemBase.ItemInfo.IsEquip() && itemBase.m_nMatune < 0)
            {
                isDiscount = false;
            }
        }

        if (isDiscount)
        {
            m_buttonDetail.SetActive(false);
            m_buttonRenewal.SetActive(true);
        }
        else
        {
            m_buttonDetail.SetActive(true);
            m_buttonRenewal.SetActive(false);
        }

        RefreshItemData(itemBase);
        RefreshItemState(itemBase);
        RefreshClothEffect(itemBase);
        // Restarts the 30-second timer so the next periodic redraw comes a full period after this
        // one.
        m_fElapseTime = 0.0f;

        RefreshCoolDown();
    }

    public void RefreshItemDetialInfo()
    {
        if (m_ItemBase != null)
        {
            RefreshItemData(m_ItemBase);
            RefreshItemState(m_ItemBase);
            RefreshClothEffect(m_ItemBase);
            m_fElapseTime = 0.0f;

            RefreshCoolDown();

            var inArr = InArrange();
            // Only a false-to-true change plays the tween; leaving arrange mode plays nothing.
            if (mInArrange != inArr && inArr)
            {
                m_ArrangeTween.Play();
            }
            mInArrange = inArr;
        }
    }


    //刷新物品数据
    private void RefreshItemData(CItemBase itemBase)
    { 
        // Expandables show count plus unit; for equipment m_nMatune -1 shows forever, a positive
        // value is read as seconds, and 0 or any other negative shows "--".
        m_ItemName.text = itemBase.ItemInfo.m_strName;
        if (itemBase.IsExpandable())
        {
            m_ValidTime.text = itemBase.Count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
        }
        else if (itemBase.IsEquip())
        {
            if (itemBase.m_nMatune == -1)
            {
                m_ValidTime.text = SystemTips.GetTipsContent("ItemBag_Forever");
            }
            else if(itemBase.m_nMatune > 0)
            {
                // For 93784 s: days = 1, hours = 7384 / 3600 = 2, minites = 184 / 60 = 3; because
                // days > 0 the text is days and hours only.
                int days = itemBase.m_nMatune / 86400;
                int hours = (itemBase.m_nMatune % 86400) / 3600;
                int minites = (itemBase.m_nMatune % 3600) / 60;

                if (days > 0)
                {
                    m_ValidTime.text = days.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + hours.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    // Under a day, minutes are clamped to at least 1, so 45 s left shows 0 hours 1
                    // minute.
                    if (minites < 1)
                    {
                        minites = 1;
                    }
                    m_ValidTime.text = hours.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + minites.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }else{
                m_ValidTime.text = "--";
            }
        }
    }

    /// <summary>
    /// Resets position and rotation as well as stopping, so a later Play or no play starts from a
    /// clean pose.
    /// </summary>
    private void StopSwing()
    {
        m_SwingAni.Stop();
        m_SwingAni.transform.localPosition = Vector3.zero;
        m_SwingAni.transform.localEulerAngles = Vector3.zero;
    }

    //刷新但前状态
    private void RefreshItemState(CItemBase itemBase)
    {
        bool isSign         = false;
        bool isSignexpand   = false;

        bool arrange = InArrange();

        bool isDefaultCloth = false;
        bool hasEquip       = false;        //已装备
        bool hasCollocation = false;        //有搭配

        // Drag is re-enabled first; the guide calls further down may disable it again within the
        // same refresh.
        SetDragState(true);
        StopSwing();
        if (arrange)
        {
            m_SwingAni.Play();
        }
        
        if (itemBase != null && itemBase.IsCloth())     //服装
        {
            CEquipItem itemCloth = (CEquipItem)itemBase;

            isDefaultCloth = ItemBagData.IsDefaultCloth( itemCloth );

            // A default cloth never counts as equipped or in a collocation.
            hasEquip = ItemBagData.HasEquip(itemCloth) && (!isDefaultCloth);
            hasCollocation = ItemBagData.HasCollocation(itemBase) && (!isDefaultCloth);

            // The FSM gets "gouxuan" when the fitting has this cloth on outside arrange mode, and
            // "buxuan" otherwise.
            if (mItemBagControl.Fitting.IsOnCloth(itemBase as CEquipItem) && !arrange)
            {
                m_ItemFSM.SendEvent( "gouxuan" );
                
                //新手指导检测
                if (NewGuideData.m_GuideQuestParam == itemBase.ItemInfo.m_nType)
                {
                    NewGuideData.m_IsTryOnCloth = true;
                    Messenger.Broadcast("NewGuide_ShowGuideArrow_BagTryOnCloth");
                }
            }
            else
            {
                m_ItemFSM.SendEvent("buxuan");

                //新手指导检测
                if (NewGuideData.m_GuideQuestParam == itemBase.ItemInfo.m_nType)
                {
                    NewGuideData.m_IsTryOnCloth = false;
                    ShowNewGuideArrow();
                }
            }

            // Replace and level-up checks run only for the item the control has chosen for cloth
            // effects, and never in arrange mode.
            if (!arrange && mItemBagControl.ClothEffectChoosedItem == itemBase.ItemInfo.m_nType)
            {
                IClothEffectSeed replace = new ClothEffectReplaceSeed(CommonLogicData.MainPlayer.RoleItem);
                isSign = replace.CheckItem(itemBase);

                IClothEffectSeed levelUp = new ClothEffectLevelUpSeed(CommonLogicData.MainPlayer.RoleItem);
                isSignexpand = levelUp.CheckItem(itemBase);
            }
        }
        else
        {
            m_ItemFSM.SendEvent( "buxuan" );

            //新手指导检测
            if (NewGuideData.m_GuideQuestParam == itemBase.ItemInfo.m_nType)
            {
                ShowNewGuideArrow();
            }
        }

        //替换和提升个性
        Vector3 pos = Vector3.zero;
        // When both buttons show, replace moves to y 23 and level-up to y -23; a lone button sits
        // at y 0.
        if(m_BtnReplace != null)
        {
            pos = m_BtnReplace.transform.localPosition;
            pos.y = 0.0f;
            m_BtnReplace.SetActive(isSign);
            if (isSign && isSignexpand)
            {
                pos.y = 23.0f;
            }
            m_BtnReplace.transform.localPosition = pos;
        }
        
        if(m_BtnLevelUp != null)
        {
            pos = m_BtnLevelUp.transform.localPosition;
            pos.y = 0.0f;
            m_BtnLevelUp.SetActive(isSignexpand); 
            if (isSign && isSignexpand)
            {
                pos.y = -23.0f;
            }
            m_BtnLevelUp.transform.localPosition = pos;
        }
        
        // Outside arrange mode the equipped and collocation flags are forced false, so those
        // badges only appear while arranging.
        if (arrange)
        {
            if (!hasEquip && !hasCollocation)
            {
                mCanRevoke = CanRevoke(itemBase);
            }
            m_buttonDetail.SetActive( false );
            m_buttonRenewal.SetActive( false );
        }
        else
        {
            hasEquip = false;
            hasCollocation = false;
        }

        // Store or cancel appears only in arrange mode for a non-default, unequipped, uncollocated
        // item; mCanRevoke picks cancel over store.
        bool show = arrange && (!isDefaultCloth) && (!hasEquip) && (!hasCollocation);
        SetArrangeBtn(mCanRevoke, show);
        m_BtnHasEquip.SetActive(hasEquip);
        m_BtnHasCollocation.SetActive(hasCollocation);

        if (hasEquip || hasCollocation)
        {
            isDefaultCloth = false;
        }
        // The default-cloth badge likewise shows only in arrange mode.
        m_BtnDefaultCloth.SetActive(isDefaultCloth && arrange);
        m_Mask.SetActive(arrange);
        // The bag guide runs last so its drag disabling is not undone by the SetDragState(true) at
        // the top.
        ShowBagGuide();
    }

    /// <summary>
    /// Acts only for the guide's item type in the long-press, move-to-storage and cancel-move
    /// steps, and each step disables drag on this cell. The first two pass the screen rectangle
    /// between the two dock corners, and the arrow direction comes from the grid index.
    /// </summary>
    private void ShowBagGuide()
    {
        if (m_ItemBase != null)
        {
            ItemBagGuide.ItemBagGuideStep step = mItemBagControl.BagGuide.mCurStep;
            if (step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress || step == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage || step == ItemBagGuide.ItemBagGuideStep.CancelMove)
            {
                if (mItemBagControl.BagGuide.GuideItem == m_ItemBase.ItemInfo.m_nType)
                {
                    if (step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
                    {
                        SetDragState(false);
                        Vector3 posTL = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                        Vector3 posBR = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
                        mItemBagControl.BagGuide.ShowGuideWithLongPrees(m_GuideNodeBtn, posTL, posBR, GetBagGuideArrowDir(), GameLayer.UI);
                    }
                    else if (step == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage)
                    {
                        SetDragState(false);
                        Vector3 posTL = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                        Vector3 posBR = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
                        mItemBagControl.BagGuide.ShowGuideWithFinger(m_GuideNodeBtnToStore, posTL, posBR, GetBagGuideArrowDir(), GameLayer.UI);
                    }
                    else if (step == ItemBagGuide.ItemBagGuideStep.CancelMove)
                    {
                        SetDragState(false);
                        mItemBagControl.BagGuide.ShowGuideWithArrow(m_GuideNodeBtnToStore, GetBagGuideArrowDir(), GameLayer.UI);
                    }
                }
            }
        }
    }

    private void SetDragState(bool state)
    {
        // Enables or disables every active UIOverlappedContents under this cell, which is how
        // dragging is switched.
        UIOverlappedContents[] conetents = gameObject.GetComponentsInChildren<UIOverlappedContents>();
        for (int i = 0; i < conetents.Length; ++i)
        {
            conetents[i].enabled = state;
        }
    }

    private void RefreshCoolDown()
    {
        // An overlay is shown only for an expandable item with cool-down time above 0. The
        // cool-down tag is stored so that Update can poll it.
        if(m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            m_nItemCoolDownType = m_ItemBase.m_ItemInfo.m_nCoolDownTag;
            if (m_ItemBase.IsExpandable())
            {
                m_CooldownTime = CoolDownData.GetCoolDownTime(m_ItemBase.m_ItemInfo.m_nCoolDownTag);
                if (m_CooldownTime > 0)
                {
                    SetCoolDownSprite(m_CooldownTime);
                    m_GoCoolDown.SetActive(true);
                    m_bNeedCooldown = true;
                }
                else
                {
                    CloseCoolDown();
                }
            }
            else
            {
                CloseCoolDown();
            }
        }
        else
        {
            CloseCoolDown();
        }
    }

    private void CloseCoolDown()
    {
        m_GoCoolDown.SetActive(false);
        m_bNeedCooldown = false;
    }

    //显示冷却时间
    private void SetCoolDownSprite(float time)
    {
        if(m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            if (time > 0)
            {
                // The fill is remaining time over the item's full cool-down, truncated to
                // hundredths: 7.5 of 20 gives 0.375, then 37, then 0.37.
                float temp = time / m_ItemBase.ItemInfo.m_nCooldownTime;

                temp = (int)(temp * 100);
                temp *= 0.01f;

                m_SpriteCoolDown.fillAmount = temp;
            }
            else
            {
                CloseCoolDown();
            }
        }
    }

    public void ShowCoolDownTips()
    {
        // The formatted time goes into the second placeholder slot; the first is empty.
        string tips = SystemTips.GetTipsContent("ItemBag_InCoolDown", new string[]{string.Empty, GetCdTime(m_CooldownTime)});
        TipsBoxMgr.ShowOKTipsBox(tips, null);
    }
    
    private string GetCdTime(float times)
    { 
         string time = string.Empty;
		 if (times > 0)
         {
             // For 3725 s: hour 1, minute 125 / 60 = 2, second 5, giving "01:02:05". For 125 s the
             // result is "02:05", and 0 or less gives an empty string.
             int hour = (int)times / 3600;
             int minute = (int)(times % 3600)/60;
             int second = (int)(times) % 60;

             if (hour > 0)
             {
                 time = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
             }
             else
             {
                 time = minute.ToString("D2") + ":" + second.ToString("D2");
             }
         }
         return time;
    }
    
    //指导提示箭头
    private void ShowNewGuideArrow()
    {
        // Shown only before the guide quest ends, during the dress step while the cloth has not
        // been tried on. Blocking mode also disables drag and passes the dock's screen rectangle,
        // but does nothing when no control is set.
        if (NewGuideData.m_GuideQuestState < (int)NewGuideQuestStep.GuideQuestStepEnd && NeedShowGuide())
        {
            if (NewGuideData.m_GuideBlocking)
            {
                if (mItemBagControl != null)
                {
                    SetDragState(false);
                    Vector3 posTL = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                    Vector3 posBR = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.T2B, posTL, posBR);
                }
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.T2B);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Uses the same guard as ShowNewGuideArrow, so the arrow is detached only when it could
        // have been attached.
        if (NewGuideData.m_GuideQuestState < (int)NewGuideQuestStep.GuideQuestStepEnd && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
    
    private bool NeedShowGuide()
    {
        bool needShow = false;
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress && NewGuideData.m_IsTryOnCloth == false)
        {
            needShow = true;
        }
        return needShow;
    }
    
    //设置装备称号等级
    private void RefreshClothEffect(CItemBase itemBase)
    {
        // Works from the stored m_ItemBase rather than the argument; both callers store the item
        // before calling.
        ushort level = 0;
        string clothType = string.Empty;
        bool showEffect = false;

        if (m_ItemBase != null)
        {
            // New-style cloth shows the badge if its effect id resolves or its colour is above 0.
            // The colour sprite name is set even for colour 0. Seal expandables take their level
            // and part sprite from the seal info.
            if (m_ItemBase.ItemInfo.IsCloth() && !m_ItemBase.ItemInfo.m_bIsOldEffectCloth)
            {
                CEquipItem equipItem = m_ItemBase as CEquipItem;
                if (equipItem != null)
                {
                    ClothEffectInfo effectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
                    if (effectInfo != null)
                    {
                        level = effectInfo.m_Level;
                        showEffect = true;
                    }
                }

                if (m_ItemBase.ItemInfo.m_ClothColor > 0)
                {
                    showEffect = true;
                }
                clothType = ClothEffectData.GetClothColorSpriteName((ClothEffectSevenColorType)m_ItemBase.ItemInfo.m_ClothColor);
            }
            else if (m_ItemBase.ItemInfo.IsEffectSealExpandable())
            {
                ClothEffectSealInfo sealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ItemBase.ItemInfo.m_nType);
                if (sealInfo != null)
                {
                    level = sealInfo.Level;
                    showEffect = true;
                    clothType = ClothEffectData.GetSealPartSpriteName(sealInfo.ClothType);
                }
            }
        }

        if (m_EffectGo != null)
        {
            m_EffectGo.SetActive(showEffect);
        }

        if (showEffect)
        {
            if (m_SpriteEffectLevel != null)
            {
                // Level 0 hides the level sprite; level 3, for example, uses sprite "fys_3" scaled
                // to its atlas size.
                m_SpriteEffectLevel.gameObject.SetActive(level == 0 ? false : true);
                if (level != 0)
                {
                    var spriteName = "fys_" + level;
                    m_SpriteEffectLevel.spriteName = spriteName;
                    m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, spriteName);
                }
            }

            if (m_SpriteEffectType != null)
            {
                m_SpriteEffectType.spriteName = clothType;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, clothType);
            }
        }
    }

    //替换个性
    private void OnClickReplace()
    {
        ToClothEffect(ClothEffectUIParam.Zone.Replace);
    }

    //提升个性
    private void OnClickLevelUp()
    {
        ToClothEffect(ClothEffectUIParam.Zone.LevelUp);
    }
    
    private void ToClothEffect(ClothEffectUIParam.Zone zone)
    {
        // Opens the cloth-effect UI at the given zone for this item type, tagged with the bag's
        // origin and parented to the control's UIID. When the bag was opened from the world, it
        // also makes the current WorldScene enter the building.
        if (m_ItemBase != null && mItemBagControl != null)
        {
            ClothEffectUIParam param = new ClothEffectUIParam();
            param.m_Zone = zone;
            param.m_itemType = m_ItemBase.ItemInfo.m_nType;
            param.m_FromUIFlag = mItemBagControl.InitFromFlag;
            UIMgr.ShowUISync(UIFlag.UI_ClothEffect, param, mItemBagControl.UIID);

            if (mItemBagControl.InitFromFlag == UIFlag.UI_World)
            {
                if (CSceneBehaviour.Current != null)
                {
                    WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                    if (scene != null)
                    {
                        scene.EnterBuilding();
                    }
                }
            }
        }
    }



    //取消装备
    private void OnClickCancel()
    {
        if (mItemBagControl != null && m_ItemBase != null)
        {
            // After the control cancels the arrangement, the buttons switch back to store (while
            // arranging) without waiting for a full refresh.
            mItemBagControl.OnCancelArrange(m_ItemBase);
            SetArrangeBtn(false, InArrange());
        }
    }
    
    //移入仓库
    private void OnClickToStore()
    {
        if (mItemBagControl != null && m_ItemBase != null)
        {
            mItemBagControl.MoveItemToStorage(m_ItemBase, m_Item.m_IconSprite.transform);
        }
    }
    
    void OnClickItem()
    {
        // Clicks are ignored in arrange mode and during the long-press guide step.
        if (mItemBagControl != null && !InArrange() && mItemBagControl.BagGuide.mCurStep != ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
        {
            mItemBagControl.OnClickItem(this);
        }
    }
    
    void OnPress( bool pressed )
    {
        // Presses are ignored entirely during the mall guide step.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            return;
        }

        if (mItemBagControl != null)
        {
            mItemBagControl.OnPressItem(pressed);
        }
    }
    
    void OnDrag(Vector2 delta)
    {
        if (mItemBagControl != null)
        {
            mItemBagControl.OnDrag();
        }
    }

    bool InArrange()
    {
        // Without a control the cell behaves as not arranging.
        if (mItemBagControl != null)
        {
            return mItemBagControl.InArrange;
        }
        return false;
    }

    bool CanRevoke(CItemBase itemBase)
    {
        bool ret = false;
        if (itemBase != null && mItemBagControl != null)
        {
            ret = mItemBagControl.CanRevoke(itemBase);
        }
        return ret;
    }

    void SetArrangeBtn(bool canRevoke, bool canArrange)
    {
        if (canArrange)
        {
            m_BtnToStore.SetActive(!canRevoke);
            m_BtnCancel.SetActive(canRevoke);
        }
        else
        {
            m_BtnToStore.SetActive(false);
            m_BtnCancel.SetActive(false);
        }
    }

    GuideArrowDir GetBagGuideArrowDir()
    {
        GuideArrowDir dir = GuideArrowDir.T2B;
        // Indices 1, 2, 4 and 5 point right-to-left and 3 bottom-to-top; any other index, such as
        // 6, keeps top-to-bottom.
        if (mGridIndex == 1 || mGridIndex == 2 || mGridIndex == 4 || mGridIndex == 5)
        {
            dir = GuideArrowDir.R2L;
        }
        else if (mGridIndex == 3)
        {
            dir = GuideArrowDir.B2T;
        }

        return dir;
    }
}
