using UnityEngine;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Share;

/// <summary>
/// Share from the mall: the activity's text; while the first share still earns its reward, a
/// button leads to the mall to share.
/// </summary>
public class ActivityUI_MallShare : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private GameObject m_BtnShare;
    [SerializeField]
    private GameObject m_GotMark;

    public void InitChargeReward(bool isFirst)
    {
        CMallShareActivityInfo info = AllActivityData.m_MallShareActivitiInfo;
        m_Title.text = info.m_MallShareInfo.m_strTitle;
        m_Content.text = info.m_MallShareInfo.m_strContent;
        m_BtnShare.SetActive(info.m_IsOpenShare && !info.m_IsAlreadyGet);
        m_GotMark.SetActive(info.m_IsAlreadyGet);
    }

    private void OnClickShare()
    {
        NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject).SendMessage("OnClickShop");
    }
}
