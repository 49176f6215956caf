using LoveDance.Client.Logic.Medal;
using UnityEngine;

/// <summary>
/// A medal of the medal window: its icon, name, text and what the player has of it; a tap hands it to the
/// window.
/// </summary>
public class MedalUI_Item : MonoBehaviour
{
    [SerializeField]
    private MedalGlodIcon m_Icon;
    [SerializeField]
    private UILabel m_Name;
    [SerializeField]
    private UILabel m_Description;
    [SerializeField]
    private UILabel m_State;

    private MedalUI_Control m_Control;
    private MedalInfo m_Info;

    public void Init(MedalUI_Control control, MedalInfo info, string state)
    {
        m_Control = control;
        m_Info = info;
        m_Icon.InitIcon(info);
        m_Name.text = info.m_strName;
        m_Description.text = info.m_strDescription;
        m_State.text = state;
    }

    private void OnClick()
    {
        m_Control.OnClickMedal(m_Info);
    }
}
