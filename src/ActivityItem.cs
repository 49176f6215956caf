using UnityEngine;
using LoveDance.Client.Logic.Activity;

/// <summary>
/// An activity in the activity centre's list: its picture and hot mark, lit while shown; a click
/// shows it (ActivityCenterUI_Control.OnClickActItem).
/// </summary>
public class ActivityItem : DragpanelItem
{
    [SerializeField]
    private UISprite m_Picture;
    [SerializeField]
    private UISprite m_HotMark;
    [SerializeField]
    private GameObject m_Light;

    public AllActivityInfo m_ActInfo = null;

    public void SetActivity(AllActivityInfo info)
    {
        m_ActInfo = info;
        m_Picture.spriteName = info.m_PictureName;
        m_HotMark.gameObject.SetActive(info.m_IsHot);
        m_HotMark.spriteName = info.m_HotPicName;
    }

    public void SetLight(bool isLight)
    {
        m_Light.SetActive(isLight);
    }

    private void OnClick()
    {
        ActivityItemListInit list = NGUITools.FindInParents<ActivityItemListInit>(gameObject);
        if (list != null)
        {
            list.Select(this);
        }
    }
}
