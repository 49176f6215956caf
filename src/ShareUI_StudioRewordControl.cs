using UnityEngine;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Share;

/// <summary>
/// Share from the studio: the activity's text, and whether the first share still earns its reward.
/// </summary>
public class ShareUI_StudioRewordControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private GameObject m_CanGetMark;

    public void InitChargeReward(bool isFirst)
    {
        CMallShareActivityInfo info = AllActivityData.m_StudioShareActivitiInfo;
        m_Title.text = info.m_MallShareInfo.m_strTitle;
        m_Content.text = info.m_MallShareInfo.m_strContent;
        m_CanGetMark.SetActive(info.m_IsOpenShare && !info.m_IsAlreadyGet);
    }
}
