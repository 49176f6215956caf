/*
 * Represents one suit cell in the library. InitItem starts an async icon load, shows the
 * completion percentage as text and as a fill, stores the suit data and, when a controller is
 * linked, restores the selection highlight through IsCurSuit. Clicks go through ShowPreview to the
 * controller's ShowSuitEffectPreview, and drags call OnDragItem. DestroyItem restores the default
 * icon and releases the icon load; it also runs from OnDestroy.
 */
using UnityEngine;
using LoveDance.Client.Loader;
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.ClothEffect;

public class ClothEffect_LibraryItem : DragpanelItem {
    [SerializeField]
    UILabel m_LabelProcess;
    [SerializeField]
    UISprite m_SpriteProcess;
    [SerializeField]
    UITexture m_SpriteIcon;
    [SerializeField]
    Texture2D m_DefaultTex;

    [SerializeField]
    GameObject m_Selected;
    [SerializeField]
    GameObject m_Item;

    ClothEffectSuitData m_SuitData;
    ClothEffect_LibraryCtrl m_ClothEffectLibraryCtrl;
    bool m_IsSelected;

    #region Property

    public bool IsSelected
    {
        get
        {
            return m_IsSelected;
        }
        set
        {
            // The controller clears the previous item's highlight through this setter; the
            // highlight object is toggled only if it is assigned.
            m_IsSelected = value;
            if (null != m_Selected)
            {
                m_Selected.SetActive(m_IsSelected);
            }
        }
    }

    public ClothEffectSuitData SuitData
    {
        get
        {
            return m_SuitData;
        }
    }

    #endregion

    void Awake()
    {
        if (null != m_Item)
        {
            UIEventListener.Get(m_Item).onDrag = OnDrag;
        }
    }

    void OnDrag(GameObject go, Vector2 delta)
    {
        if (null != m_ClothEffectLibraryCtrl)
        {
            m_ClothEffectLibraryCtrl.OnDragItem();
        }
    }

    /// <summary>
    /// Callback for the async icon load; it reads the texture back from IconLoader by key and
    /// leaves the current icon in place if that lookup returns null.
    /// </summary>
    void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (null != tex)
        {
            m_SpriteIcon.mainTexture = tex;
            m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
        }
    }

    public void InitItem(ClothEffectSuitData suitData)
    {
        if (null != m_SpriteIcon)
        {
            IconLoader.LoadTextureAsync(suitData.SuitInfo.m_strIcon, LoadIconFinish);
        }

        SetProcess(suitData.m_Progress);

        m_SuitData = suitData;

        // Items without a linked controller keep whatever highlight they already had.
        if (null != m_ClothEffectLibraryCtrl)
        {
            IsSelected = m_ClothEffectLibraryCtrl.IsCurSuit(m_SuitData.SuitInfo.ID);
        }
    }

    public void SetClothEffectLibraryCtrl(ClothEffect_LibraryCtrl ctrl)
    {
        m_ClothEffectLibraryCtrl = ctrl;
        m_HasInit = true;
    }

    public void DestroyItem()
    {
        // The guard means repeated calls from InitMallUnitGoods, OnCellHide and OnDestroy release
        // the icon only once per InitItem.
        if (null != m_SuitData)
        {
            SetToDefaultMallItem();
            IconLoader.ReleaseTexture(m_SuitData.SuitInfo.m_strIcon, LoadIconFinish);
            m_SuitData = null;
        }
    }

    public void RefreshItem()
    {

    }

    /// <summary>
    /// 显示服装效果预览界面
    /// </summary>
    public void ShowPreview()
    {
        if (null != m_ClothEffectLibraryCtrl)
        {
            m_ClothEffectLibraryCtrl.ShowSuitEffectPreview(this);
        }
    }

    void SetProcess(uint process)
    {
        // process is a percentage; for example, 45 shows "45%" and sets the fill to 0.45.
        m_LabelProcess.text = process.ToString() + "%";
        if (null != m_SpriteProcess)
        {
            m_SpriteProcess.fillAmount = process / 100f;
        }
    }

    /// <summary>
    /// 设置Item为默认图标
    /// </summary>
    void SetToDefaultMallItem()
    {
        // m_SpriteIcon is used without a null check here, unlike in InitItem.
        m_SpriteIcon.mainTexture = m_DefaultTex;
        m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTex);
    }

    void OnDestroy()
    {
        DestroyItem();
    }

    void OnClickEvent()
    {
        ShowPreview();
    }
}
