using UnityEngine;
using LoveDance.Client.Logic.Quest;

/// <summary>
/// A tab of the quest window: a kind of quests; lit while open, greyed while it holds none, marked
/// while one of its quests waits for its reward. A click opens it (Mission_Ctrl.OnClick_KindNode).
/// </summary>
public class Mission_KindNode : DragpanelItem
{
    [SerializeField]
    private UILabel m_Name;
    [SerializeField]
    private GameObject m_Light;
    [SerializeField]
    private GameObject m_FinishMark;
    [SerializeField]
    private UIButton m_Button;

    public Transform NewGuideDock;
    public Transform NewGuideTL;
    public Transform NewGuideBR;

    private QuestData.EKindType m_KindType = QuestData.EKindType.MAX;

    public QuestData.EKindType KindType
    {
        get { return m_KindType; }
    }

    public void SetKind(QuestData.EKindType kindType, string name)
    {
        m_KindType = kindType;
        m_Name.text = name;
    }

    public void SetLight(bool isLight)
    {
        m_Light.SetActive(isLight);
    }

    public void SetState(bool hasMission, bool hasFinish)
    {
        m_Button.isEnabled = hasMission;
        m_FinishMark.SetActive(hasFinish);
    }

    private void OnClick()
    {
        Mission_Ctrl ctrl = NGUITools.FindInParents<Mission_Ctrl>(gameObject);
        if (ctrl != null)
        {
            ctrl.OnClick_KindNode(gameObject);
        }
    }
}
