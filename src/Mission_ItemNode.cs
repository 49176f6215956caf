using UnityEngine;
using LoveDance.Client.Data.Quest;

/// <summary>
/// A quest in the quest window's list: its name, lit while selected, marked finished (reward to
/// take) or rewarded. A click selects it (Mission_Ctrl.OnClick_ItemNode).
/// </summary>
public class Mission_ItemNode : DragpanelItem
{
    [SerializeField]
    private UILabel m_Name;
    [SerializeField]
    private GameObject m_Light;
    [SerializeField]
    private GameObject m_FinishMark;
    [SerializeField]
    private GameObject m_RewardedMark;

    public Transform NewGuideDock;

    private ushort m_MissionID = 0;

    public ushort MissionID
    {
        get { return m_MissionID; }
    }

    public void SetItem(ushort missionID, string name, QuestState state)
    {
        m_MissionID = missionID;
        m_Name.text = name;
        SetState(state);
    }

    public void SetState(QuestState state)
    {
        m_FinishMark.SetActive(state == QuestState.Qs_End);
        m_RewardedMark.SetActive(state == QuestState.Qs_HaveReward);
    }

    public void SetLight(bool isLight)
    {
        m_Light.SetActive(isLight);
    }

    private void OnClick()
    {
        Mission_Ctrl ctrl = NGUITools.FindInParents<Mission_Ctrl>(gameObject);
        if (ctrl != null)
        {
            ctrl.OnClick_ItemNode(gameObject);
        }
    }
}
