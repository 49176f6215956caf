/*
 * Draws one pooled goods slot, with its icon, name, selection tick and effect level or type badge,
 * and forwards clicks to ClothEffect_PickCtrl. ClothEffect_PickGoodsGrid calls InitGoodItem to
 * bind an item, DestroyGoodItem to release its icon, and RefreshItem after the selection changes.
 * The selection itself lives in the controller and is read through IsChooseGoods. While enabled,
 * each item listens for the controller's filter event; if it holds the guide target, it either
 * places the guide arrow on itself or broadcasts back so the controller can point at confirm.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic;
using LoveDance.Client.Data;
using LoveDance.Client.Data.ClothEffect;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class ClothEffect_PickItem : MonoBehaviour {

    #region Public Method

    /// <summary>
    /// Returns 0 when no item is bound.
    /// </summary>
    public uint ItemType
    {
        get
        {
            uint curType = 0;
            if (m_ItemBase != null)
            {
                curType = m_ItemBase.ItemInfo.m_nType;
            }
            return curType;
        }
    }

    public void SetControl(ClothEffect_PickCtrl ctrl)
    {
        m_PickCtrl = ctrl;
    }

    /// <summary>
    /// Rebinding the same item is skipped, so its icon is not reloaded; passing null clears the
    /// slot.
    /// </summary>
    public void InitGoodItem(CItemBase refreshData, bool inGuide)
    {
        if (refreshData != null)
        {
            if (m_ItemBase != refreshData)
            {
                DestroyGoodItem();
                InitGoodItemSelf(refreshData, inGuide);
            }    
        }
        else
        {
            DestroyGoodItem();
        }
    }

    /// <summary>
    /// Callback for the async icon load. A missing texture falls back to the default icon.
    /// </summary>
    private void LoadTexFinish(string strKey)
    {
        Texture GoodsTexture = IconLoader.GetTexture(strKey);
        if (GoodsTexture != null)
        {
            m_iconGoods.mainTexture = GoodsTexture;
            m_iconGoods.transform.localScale = CommonFunc.GetTextureScale(GoodsTexture);
        }
        else
        {
            SetToDefaultItem();
            Debug.Log("ClothEffect_PickItem Atlas: " + strKey + " not exist");
        }
    }

    /// <summary>
    /// The state, label and badge refreshes all read m_ItemBase, so they run after it is assigned.
    /// </summary>
    private void InitGoodItemSelf(CItemBase itemBase, bool inGuide)
    {
        if(null != m_iconGoods )
        {
            IconLoader.LoadTextureAsync( itemBase.m_ItemInfo.m_strIcon, new Callback<string>(LoadTexFinish) );
        }

        m_ItemBase = itemBase;
        m_InGuide = inGuide;

        _RefreshItemState();
        _RefreshLabel();
        _RefershEffectLevel();
    }

    /// <summary>
    /// The release uses the same key and callback as the load in InitGoodItemSelf. Clearing
    /// m_ItemBase makes a second call do nothing.
    /// </summary>
    public void DestroyGoodItem()
    {
        if (m_ItemBase != null)
        {
            SetToDefaultItem();
            IconLoader.ReleaseTexture(m_ItemBase.m_ItemInfo.m_strIcon, new Callback<string>(LoadTexFinish));
            m_ItemBase = null;
        }
    }

    /// <summary>
    /// Re-reads the tick, name visibility and guide arrow from the controller's current selection.
    /// </summary>
    public void RefreshItem(bool inGuide)
    {
        _RefreshItemState();
    }
    #endregion

    #region Field

    [SerializeField]
    private UILabel m_ItemName;
    [SerializeField]
    private UITexture m_iconGoods;
    [SerializeField]
    private Texture2D m_DefaultIcon;
    [SerializeField]
    private GameObject m_Tick;
    [SerializeField]
    private GameObject m_EffectGo;
    [SerializeField]
    private UISprite m_SpriteLevel;
    [SerializeField]
    private UISprite m_SpriteEffectType;
    [SerializeField]
    private GameObject m_ItemNameRoot;
    [SerializeField]
    private Transform m_NewGuideDock;
    /// <summary>
    /// Bound item; null means the slot is empty and ItemType reads 0.
    /// </summary>
    private CItemBase m_ItemBase;
    private ClothEffect_PickCtrl m_PickCtrl;
    private bool m_InGuide;
    #endregion

    #region Private Method

    private void _RefreshLabel()
    {
        if (m_ItemBase != null)
        {
            m_ItemName.text = m_ItemBase.ItemInfo.m_strName;   
        }
    }

    /// <summary>
    /// The tick and the name root are shown only for the chosen item.
    /// </summary>
    private void _RefreshItemState()
    {
        m_Tick.SetActive(IsChoose());
        m_ItemNameRoot.SetActive(IsChoose());

        ShowNewGuideArrow();
    }

    private bool IsChoose()
    {
        if (m_PickCtrl != null)
        {
            return m_PickCtrl.IsChooseGoods(ItemType);
        }
        return false;
    }

    /// <summary>
    /// Clothes must be a CEquipItem. Their level comes from the effect info for the item's effect
    /// id, a color above 0 also shows the badge, and the type sprite comes from the color.
    /// Expandable seals take their level and part sprite from the seal info. Level 3, for example,
    /// uses sprite "fys_3"; level 0 hides the level sprite while still showing the type sprite.
    /// </summary>
    private void _RefershEffectLevel()
    {
        ushort level = 0;
        string spriteTypeName = string.Empty;
        bool show = false;
        if (m_ItemBase != null)
        {
            if (m_ItemBase.ItemInfo.IsCloth())
            {
                CEquipItem equipItem = m_ItemBase as CEquipItem;
                if (equipItem != null)
                {
                    ClothEffectInfo clothInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
                    if (clothInfo != null)
                    {
                        level = clothInfo.m_Level;
                        show = true;
                    }
                    if (m_ItemBase.ItemInfo.m_ClothColor > 0)
                    {
                        show = true;
                    }
                    spriteTypeName = ClothEffectData.GetClothColorSpriteName((ClothEffectSevenColorType)m_ItemBase.ItemInfo.m_ClothColor);
                }
            }
            else if(m_ItemBase.ItemInfo.IsEffectSealExpandable())
            {
                ClothEffectSealInfo sealInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(m_ItemBase.ItemInfo.m_nType);
                if(sealInfo != null)
                {
                    level = sealInfo.Level;
                    show = true;
                    spriteTypeName = ClothEffectData.GetSealPartSpriteName(sealInfo.ClothType);
                }
            }
        }
        
        if(m_EffectGo != null)
        {
            m_EffectGo.SetActive(show);
        }

        if (show)
        {
            if (m_SpriteLevel != null)
            {
                m_SpriteLevel.gameObject.SetActive(level != 0);
                if (level != 0)
                {
                    string levelSpriteName = "fys_" + level;
                    m_SpriteLevel.spriteName = levelSpriteName;
                    m_SpriteLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteLevel.atlas, levelSpriteName);
                }
            }

            if (m_SpriteEffectType != null)
            {
                m_SpriteEffectType.spriteName = spriteTypeName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, spriteTypeName);
            }
        }
    }

    private void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// Releases the icon if the slot is destroyed while an item is bound.
    /// </summary>
    private void OnDestroy()
    {
        DestroyGoodItem();
    }

    private void SetToDefaultItem()
    {
        m_iconGoods.mainTexture = m_DefaultIcon;
        m_iconGoods.transform.localScale = CommonFunc.GetTextureScale(m_DefaultIcon);
    }

    /// <summary>
    /// The controller toggles the selection and then refreshes every visible item.
    /// </summary>
    private void OnClick()
    {
        if (m_PickCtrl != null)
        {
            m_PickCtrl.OnChoose(this);
        }
    }

    /// <summary>
    /// The item listens only while enabled, so hidden slots ignore the filter event.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnClothEffectPickFilter", ShowNewGuideArrow);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnClothEffectPickFilter", ShowNewGuideArrow);
    }

    /// <summary>
    /// Seal items compare against the second guide pair and all other items against the first. An
    /// unchosen guide item takes the arrow; a chosen one broadcasts so ClothEffect_PickCtrl moves
    /// the arrow to confirm. Other items leave the arrow alone.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (!m_InGuide)
        {
            return;
        }
        if (NeedShowNewGuideArrow(NewGuideData.m_CurrentGuideStep) && NewGuideData.m_GuideQuestState < (int)NewGuideState.RUNNING && m_ItemBase != null)
        {
            if (m_ItemBase.ItemInfo.IsEffectSealExpandable())
            {
                if (ItemType == GetGuideItemType(2, CommonLogicData.MainPlayer.RoleAttr.IsBoy))
                {
                    if (!IsChoose())
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrow.GuideArrowDir.T2B);
                    }
                    else
                    {
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_OnClothEffectPickItem", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                }
            }
            else
            {
                if (ItemType == GetGuideItemType(1, CommonLogicData.MainPlayer.RoleAttr.IsBoy))
                {
                    if (!IsChoose())
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrow.GuideArrowDir.T2B);
                    }
                    else
                    {
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_OnClothEffectPickItem", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                }
            }
        }
    }

    private bool NeedShowNewGuideArrow(NewGuideStep step)
    {
        if (step == NewGuideStep.GuideClothEffectLevelUp || step == NewGuideStep.GuideClothEffectReplace)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same parsing as ClothEffect_PickCtrl: pairs are split on '|', boys take the even
    /// element and girls the next one, and a missing or unparsable element gives 0.
    /// </summary>
    private uint GetGuideItemType(int index, bool isBoy)
    {
        uint itemType = 0;
        string strParam2 = NewGuideData.m_GuideQuestParam2;
        string[] strType = strParam2.Split('|');

        int nIndex = (index - 1) * 2;
        if (!isBoy)
        {
            nIndex += 1;
        }

        if (nIndex < strType.Length)
        {
            uint.TryParse(strType[nIndex], out itemType);
        }
        return itemType;
    }
    #endregion
}
