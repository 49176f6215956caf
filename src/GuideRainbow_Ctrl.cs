using UnityEngine;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Common;
/// <summary>
/// 新手引导页控制
/// </summary>
public class GuideRainbow_Ctrl : UIWnd
{
    /// <summary>
    /// The quest function of watching this teaching (a CompleteUseFunction): the rainbow's; the rhythm,
    /// audition and super osu teachings are this page too, with their own.
    /// </summary>
    [SerializeField]
    private uint m_QuestFunction = 28u;

    private GuideSwitchInfo m_SecondFlagData = null;
    /// <summary>
    /// ExData is kept so closing returns to the world with the same switch info.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null) m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        Messenger<uint>.Broadcast("QuestFunction", m_QuestFunction, MessengerMode.DONT_REQUIRE_LISTENER);
        base.OnShowWnd(wndData);
    }
    private void OnClickClose()
    {
        BackToWorldData backToWorldData = new BackToWorldData();
        backToWorldData.m_SecondFlagToWorld = m_SecondFlagData;
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, backToWorldData));
    }
}
