using UnityEngine;
using LoveDance.Client.Data.Quest;

/// <summary>
/// The selected quest: name, description, conditions, progress bar, and the take-reward button,
/// usable only while the reward waits.
/// </summary>
public class Mission_DataPart : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Name;
    [SerializeField]
    private UILabel m_Description;
    [SerializeField]
    private UILabel m_Condition;
    [SerializeField]
    private UISlider m_Progress;
    [SerializeField]
    private UIButton m_BtnGetReward;

    public void Set_DataPart(string name, string description, string condition, float progress, QuestState state)
    {
        m_Name.text = name;
        m_Description.text = description;
        m_Condition.text = condition;
        m_Progress.sliderValue = progress;
        m_BtnGetReward.isEnabled = state == QuestState.Qs_End;
    }
}
