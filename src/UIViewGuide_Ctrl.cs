/*
 * Lists the song modes whose guides can be viewed and starts one on request. When shown, it
 * collects SuperOsu, then Taiko up to Max, keeping only modes that have both a guide
 * implementation and model data. It passes that list to ViewItemList. While the new-player guide
 * is at the view-Tradition step, the list is also told to jump to the Tradition entry.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Logic.NewGuide;

public class UIViewGuide_Ctrl : MonoBehaviour
{
    [SerializeField]
    private ViewItemList m_ItemList;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    [SerializeField]
    private AllSettingUI_Control m_AllSettingCtrl;

    public void ShowViewGuide(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            RefreshGuideList();
        }
    }

    public void ViewGuide(SongMode mode)
    {
        // The switch info carries the settings UI's id and current type into
        // MainLogic.SwitchToGuide, which runs as a coroutine on MainCoroutine rather than on this
        // object.
        GuideSwitchInfo switchInfo = new GuideSwitchInfo(m_AllSettingCtrl.UIID, m_AllSettingCtrl.CurrentType);
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToGuide(mode, true, switchInfo));
    }

    void RefreshGuideList()
    {
        List<SongMode> modeList = new List<SongMode>();
        SongMode sMode = SongMode.SuperOsu;
        AddModeToList(sMode, modeList);
        // This relies on enum order: each value from Taiko up to, but not including, Max is tried.
        for (SongMode mode = SongMode.Taiko; mode < SongMode.Max; mode++)
        {
            AddModeToList(mode, modeList);
        }
        bool needJump = NeedShowGudieArrow();
        SongMode guideMode = SongMode.None;
        if (needJump)
        {
            guideMode = GuideMode();
        }
        if (m_ItemList != null)
            m_ItemList.InitItemList(modeList, needJump, guideMode);
        modeList.Clear();
    }

    void AddModeToList(SongMode mode, List<SongMode> modeList)
    {
        ModeGuideBase guideBase = ModeGuideFactory.Create(mode);
        CModelInfo modeInfo = ModelDataMgr.GetModelByID((byte)mode);
        if (guideBase != null && modeInfo != null)
        {
            modeList.Add(mode);
        }
    }

    private bool NeedShowGudieArrow()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition)
            return true;
        return false;
    }

    private SongMode GuideMode()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition)
        {
            return SongMode.Tradition;
        }
        return SongMode.None;
    }
}
