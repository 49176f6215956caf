/*
 * One entry in the view-guide list. It shows a mode's icon and, when clicked, starts that mode's
 * guide through the controller. Init stores the mode, shows the default texture while the mode's
 * icon loads asynchronously, and may attach the new-player arrow for Tradition. When loading
 * finishes, the icon replaces the default unless the texture is missing. On the settings UI's
 * unload-atlas message, the item goes back to the default texture and releases the icon.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.NewGuide;

public class ViewGuideItem : DragpanelItem
{
    [SerializeField]
    private UIDragPanelContents m_PanelContent;
    [SerializeField]
    private UITexture m_SpriteMode;
    [SerializeField]
    private Texture2D m_DefaultTexture;
    [SerializeField]
    private Transform m_NewGuideDock;
    [SerializeField]
    private DragablePanelItemShow m_ItemShow;

    private SongMode m_SongMode;
    private UIViewGuide_Ctrl m_ViewGuideCtrl;

    public override UIDragPanelContents DragPanelContents
    {
        get { return m_PanelContent; }
    }

    void OnClick()
    {
        if (m_ViewGuideCtrl != null)
        {
            m_ViewGuideCtrl.ViewGuide(m_SongMode);
        }
    }

    public void Init(SongMode songMode)
    {
        // The texture object is hidden while the icon and arrow are set up, then shown again.
        m_SpriteMode.gameObject.SetActive(false);
        m_SongMode = songMode;
        CModelInfo modelInfo = ModelDataMgr.GetModelByID((byte)songMode);
        SetSpriteIcon(modelInfo);
        ShowNewGuideArrow();
        m_SpriteMode.gameObject.SetActive(true);
    }

    /// <summary>
    /// ViewItemList calls this only while HasInit is false. m_HasInit is set even when there is no
    /// panel content to bind.
    /// </summary>
    public void DragablePanelItemShow(UIDraggablePanel dragPanel)
    {
        if (m_PanelContent != null)
        {
            m_ItemShow.InitItem(dragPanel.panel);
        }

        m_HasInit = true;
    }

    public void SetViewGuideCtrl(UIViewGuide_Ctrl viewGuideCtrl)
    {
        m_ViewGuideCtrl = viewGuideCtrl;
    }

    void Start()
    {
        Messenger.AddListener(LogicMessager.UI_AllGameSetting_UnloadAtlas, UnloadModeAtlas);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(LogicMessager.UI_AllGameSetting_UnloadAtlas, UnloadModeAtlas);
    }

    private void LoadIconFinish(string strKey)
    {
        // The key passed back is the one given to LoadTextureAsync, so the texture is looked up by
        // that same key.
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            SetTexture(tex);
        }
        else
        {
            SetTexture(m_DefaultTexture);
            Debug.LogError("ViewGuideItem SetSpriteIcon, Atlas is no exist : " + strKey);
        }
    }

    void SetTexture(Texture tex)
    {
        m_SpriteMode.mainTexture = tex;
        // The scale is worked out again from each texture assigned, whether it is the default or
        // the loaded icon.
        m_SpriteMode.transform.localScale = CommonFunc.GetTextureScale(tex);
    }

    void SetSpriteIcon(CModelInfo modeInfo)
    {
        SetTexture(m_DefaultTexture);
        // The default texture shows until LoadIconFinish runs for this icon key.
        IconLoader.LoadTextureAsync(modeInfo.m_strChooseMusicIcon, LoadIconFinish);
    }

    private void UnloadModeAtlas()
    {
        CModelInfo modeInfo = ModelDataMgr.GetModelByID((byte)m_SongMode);
        SetTexture(m_DefaultTexture);
        // The release uses the same key and callback that were passed when loading.
        IconLoader.ReleaseTexture(modeInfo.m_strChooseMusicIcon, LoadIconFinish);
    }

    void ShowNewGuideArrow()
    {
        // The arrow attaches below-to-top at m_NewGuideDock, and only for the Tradition item
        // during that guide step.
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide() && m_SongMode == SongMode.Tradition)
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.B2T);
        }
    }

    void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition;
	}
}
