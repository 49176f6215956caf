using UnityEngine;

/// <summary>
/// A reward of the selected quest: icon, count, and a mark on the lucky table's rewards.
/// </summary>
public class Mission_RewardNode : DragpanelItem
{
    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private UILabel m_Count;
    [SerializeField]
    private GameObject m_LuckyMark;

    public void SetReward(string iconName, int count, bool isLucky)
    {
        m_Icon.spriteName = iconName;
        m_Count.text = count.ToString();
        m_LuckyMark.SetActive(isLucky);
    }
}
