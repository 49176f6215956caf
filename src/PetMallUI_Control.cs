/*
 * Hosts the pet mall window with two tabs, a store and an exchange, and shows only one of their
 * views at a time. ChangeTabItem resets both views, turns on the chosen view and its tab effect,
 * and sets the merchant line from the tips table. m_curTab starts at Max, so the switch to Store
 * on show always runs, and closing sets it back to Max so the next show runs the full store setup
 * again.
 */
using UnityEngine;
using LoveDance.Client.Network.Mall;

public class PetMallUI_Control : UIWnd
{
    [SerializeField]
    private PetMallTabItem m_mallTabStore;

    [SerializeField]
    private PetMallTabItem m_mallTabExchange;

    [SerializeField]
    private PetMallUI_Exchange m_ExchangeView;

    [SerializeField]
    private PetMallUI_Store m_StoreView;

    [SerializeField]
    private UILabel m_BusinessmanVioceLabel;

    public enum TabEnum
    {
        Store,
        Exchange,
        Max
    }
    /// <summary>
    /// Max means no tab is current; it is never shown as a tab.
    /// </summary>
    TabEnum m_curTab = TabEnum.Max;

    #region Public Method
    public override void OnShowWnd(WndData wndData)
    {
        ChangeTabItem(TabEnum.Store);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }


    public void ChangeTabItem(TabEnum tabEnum)
    {
        // Clicking the tab that is already active does nothing, so that view is not reset and
        // reloaded.
        if(m_curTab == tabEnum)
        {
            return;
        }
        m_curTab = tabEnum;

        // Both views are reset before either is shown, so a tab always opens from its default
        // state.
        m_ExchangeView.ResetExchange();
        m_StoreView.ResetStore();

        m_ExchangeView.gameObject.SetActive(tabEnum == TabEnum.Exchange);
        m_StoreView.gameObject.SetActive(tabEnum == TabEnum.Store);

        m_mallTabExchange.EnableEffect(tabEnum == TabEnum.Exchange);
        m_mallTabStore.EnableEffect(tabEnum== TabEnum.Store);

        switch (tabEnum)
        {
            case TabEnum.Exchange:
                m_mallTabExchange.ActiveCurrentTab();
                m_ExchangeView.InitExchange();
                m_BusinessmanVioceLabel.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Exchange_BusinessmanVioce");
                break;
            case TabEnum.Store:
                m_mallTabStore.ActiveCurrentTab();
                // true opens the store on the egg goods.
                m_StoreView.InitStore(true);
                m_BusinessmanVioceLabel.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Pet_Store_BusinessmanVioce");
                break;
        }
    }

    public void OnClick_Close()
    {        
        // Cleared before hiding so that reopening the window is not taken as a click on the
        // current tab.
        m_curTab = TabEnum.Max;
        UIMgr.HideUI(UIID);        
		if (CSceneBehaviour.Current != null) 
		{                     
			PetScene petScene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
			if (petScene != null)                        
			{                   
				petScene.CloseUIWnd(UIID);  
			}
		}
    }

    #endregion
}
