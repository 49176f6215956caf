/*
 * Runs the cloth-effect window, which has a main panel and replace, level-up and pick sub-panels.
 * OnShowWnd registers messenger listeners and starts the _InitWnd coroutine. _InitWnd records
 * which UI to return to, loads the background texture, resets the sub-panels, and opens the main
 * panel or the sub-panel requested in ClothEffectUIParam. It also reports the quest function.
 * OnHideWnd undoes each step: it removes the listeners, stops the coroutine, resets the
 * sub-panels, releases the texture and detaches the guide arrow. Guide-arrow placement depends on
 * the NewGuideData step and quest state. Closing returns to the recorded UI through the world
 * scene or UIMgr.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.SystemSetting;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class UIClothEffect_Ctrl : UIWnd
{
    [SerializeField]
    private GameObject m_MainUI;

    [SerializeField]
    private ClothEffect_ReplaceCtrl m_ReplaceCtrl;

    [SerializeField]
    private ClothEffect_LevelUpCtrl m_LevelUpCtrl;

    [SerializeField]
    private ClothEffect_PickCtrl m_PickUpUI;

    [SerializeField]
    private UITexture m_TextureBg;

    [SerializeField]
    private GameObject[] m_ScalePS;

    [SerializeField]
    private Transform m_NewDockCloseBtn;

    [SerializeField]
    private Transform m_NewDockReplaceBtn;

    [SerializeField]
    private Transform m_NewDockLevelUpBtn;

    [SerializeField]
    private GameObject m_objHandBook;

    private ClothEffectUIParam m_Param;

    /// <summary>
    /// Return target; it persists across shows until OnClickClose resets it to None.
    /// </summary>
    private UIFlag m_InitFlag = UIFlag.None;
    public UIFlag InitFlag
    {
        get
        {
            return m_InitFlag;
        }
    }

    //背景贴图资源名称
    private string m_BgTextureName = "mfgf_bg";

    public override void OnShowWnd(WndData wndData)
    {
        bool iSopen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook);
        m_objHandBook.SetActive(iSopen);
        AddEventListener();
        // Started by name so OnHideWnd can stop it with StopCoroutine("_InitWnd").
        StartCoroutine("_InitWnd", wndData);
    }

    public override void OnHideWnd()
    {
        RemoveEventListener();
        StopCoroutine("_InitWnd");
        HideChildUI();

        ReleaseBgTexture();

        HideNewGuideArrow();

        base.OnHideWnd();
    }

    void AddEventListener()
    {
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        // Add and remove must use the identical string, including its trailing space, or the
        // listener is never removed.
        Messenger.AddListener("NewGuide_ShowGuideArrow_OnCloseClothEffect ", ShowGuideDialog);
    }

    void RemoveEventListener()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_OnCloseClothEffect ", ShowGuideDialog);
    }

    public void BackToMainUI()
    {
        m_MainUI.SetActive(true);
        ShowNewGuideArrow();
    }

    void Start()
    {
        
    }

    void OnClickReplace()
    {
        ToReplace(0);
    }

    void OnClickLevelUp()
    {
        ToLevelUp(0);
    }

    void OnClickLibrary()
    {

        HandbookUIParam param = new HandbookUIParam();
        param.mShowUIType = HandbookUIType.ClothEffect;
        param.mFromUIFlag = UIID;
        param.mParam = m_Param;
        UIMgr.ShowUISync(UIFlag.UI_Handbook,param,UIID);
    }

    void OnClickClose()
    {
        // With no current scene behaviour the return UI is shown directly.
        if (CSceneBehaviour.Current == null)
        {
            UIMgr.ShowUISync(InitFlag, null, UIID);
        }
        else
        {
            WorldScene ws = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (ws != null)
            {
                //跳转到主界面
                if (InitFlag == UIFlag.UI_Lobby)
                {
                    SwitchInfo info = new SwitchInfo(UIID, InitFlag);
                    ws.SwitchBuilding(info);
                }
                else
                {
                    ws.LeaveBuilding(UIID);
                }
            }
            else
            {
                UIMgr.ShowUISync(InitFlag, null, UIID);
            }
        }
        // Reset so the next open computes its return target again.
        m_InitFlag = UIFlag.None;
    }

    void ToLevelUp(uint itemId)
    {
        m_MainUI.SetActive(false);
        m_LevelUpCtrl.Show(itemId);
    }

    void ToReplace(uint itemId)
    {
        m_MainUI.SetActive(false);
        m_ReplaceCtrl.Show(itemId);
    }

    IEnumerator _InitWnd(object o)
    {
        m_Param = null;
        WndData pData = o as WndData;
        if (pData != null && pData.ExData != null)
        {
            m_Param = pData.ExData as ClothEffectUIParam;
            if (m_Param != null)
            {
                // A non-mall source always overwrites the target, but the mall only sets it when
                // none is stored. Example: opened from the lobby, the target is UI_Lobby, and a
                // later open from the mall keeps UI_Lobby.
                if (m_Param.m_FromUIFlag != UIFlag.UI_Mall)
                {
                    m_InitFlag = m_Param.m_FromUIFlag;
                }
                else if (m_InitFlag == UIFlag.None)
                {
                    m_InitFlag = m_Param.m_FromUIFlag;
                }
            }
            else if (m_InitFlag == UIFlag.None)
            {
                // Falls back to UI_World when ExData is not a ClothEffectUIParam.
                m_InitFlag = UIFlag.UI_World;
            }
        }
        else if (m_InitFlag == UIFlag.None)
        {
            m_InitFlag = UIFlag.UI_World;
        }

        // The nested coroutine is stepped by hand, yielding one frame per step, so the background
        // finishes loading before the main panel appears.
        IEnumerator itor = LoadBgTexture();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Order matters: the main panel is shown, HideChildUI resets every sub-panel, and only
        // then can the requested zone open one of them.
        m_bReadyShow = true;
        ShowNewGuideArrow();
        m_MainUI.SetActive(true);
        HideChildUI();
        if (m_Param != null)
        {
            if (m_Param.m_Zone == ClothEffectUIParam.Zone.LevelUp)
            {
                // The param's m_itemType is passed as the item id; the button handlers pass 0
                // instead.
                ToLevelUp(m_Param.m_itemType);
            }
            else if (m_Param.m_Zone == ClothEffectUIParam.Zone.Replace)
            {
                ToReplace(m_Param.m_itemType);
            }
        }

        // The quest event fires when there is no param or the zone is Pick; DONT_REQUIRE_LISTENER
        // keeps it from failing when nothing is subscribed.
        if (m_Param != null)
        {
            if (m_Param.m_Zone == ClothEffectUIParam.Zone.Pick)
            {
                Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_OpenClothEffect, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
        else
        {
            Messenger<uint>.Broadcast("QuestFunction", (uint)LoveDance.Client.Data.Quest.CompleteUseFunction.UF_OpenClothEffect, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    void HideChildUI()
    {
        m_ReplaceCtrl.Init();
        m_LevelUpCtrl.Init();
        m_PickUpUI.Init();
    }

    IEnumerator LoadBgTexture()
    {
        // Hidden while loading and shown again even if the texture is not found, in which case it
        // keeps whatever mainTexture it had.
        m_TextureBg.gameObject.SetActive(false);

        IEnumerator itor = ExtraLoader.LoadExtraTextureSync(m_BgTextureName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tex = ExtraLoader.GetExtraTexture(m_BgTextureName);
        if (tex != null)
        {
            m_TextureBg.mainTexture = tex;
        }

        m_TextureBg.gameObject.SetActive(true);
    }

    void ReleaseBgTexture()
    {
        m_TextureBg.mainTexture = null;
        // mainTexture is cleared before the release, so the widget no longer refers to the texture
        // being released.
        ExtraLoader.ReleaseExtraTexture(m_BgTextureName, null);
    }

    void ShowNewGuideArrow()
    {
        // Below quest state 4, the arrow points top-to-bottom at the replace or level-up button
        // for those steps; other steps attach nothing here.
        if (NewGuideData.m_GuideQuestState < 4)
        {
            Transform dockNode = null;
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
            {
                dockNode = m_NewDockReplaceBtn;
            }
            else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp)
            {
                dockNode = m_NewDockLevelUpBtn;
            }

            if (dockNode != null)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dockNode, GuideArrow.GuideArrowDir.T2B);
            }
        }

        // At quest state 4, each of the three cloth-effect steps points the arrow left-to-right at
        // the close button instead.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
        {
            if (NewGuideData.m_GuideQuestState == 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewDockCloseBtn, GuideArrow.GuideArrowDir.L2R);
            }
        }
    }

    void HideNewGuideArrow()
    {
        // Detaches only in cases where ShowNewGuideArrow attached an arrow.
        if (NewGuideData.m_GuideQuestState < 4)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace ||
                NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect)
        {
            if (NewGuideData.m_GuideQuestState == 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    void ShowGuideDialog()
    {
        // In the GuideOpenClothEffect step, the end dialog is shown at most once, because
        // m_NeedShowEndDialog is cleared first; other steps re-place the arrow.
        if (NeedShowDialog())
        {
            if (!NewGuideData.m_HasShowDialog && !NewGuideData.m_HasShowDialog && NewGuideData.m_NeedShowEndDialog)
            {
                NewGuideData.m_NeedShowEndDialog = false;
                // The dialog is skipped on the first entry into the world, but the flag is still
                // cleared.
                if (!MainLogic.FirstEnterWorld)
                {
                    NewGuideData.ShowQuestEndDialog();
                }                
            }
        }
        else
        {
            ShowNewGuideArrow();
        }
    }


    bool NeedShowDialog()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect)
        {
            return true;
        }
        return false;
    }
}
