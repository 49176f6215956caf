using LoveDance.Client.Logic.Medal;
using UnityEngine;

/// <summary>
/// One medal in a list of medals: its icon and name; empty for a medal not known.
/// </summary>
public class MedalUI_MedalInfoCardEquipItem : MonoBehaviour
{
    [SerializeField]
    private MedalGlodIcon m_Icon;
    [SerializeField]
    private UILabel m_Name;

    public void InitEquipItem(MedalInfo medalInfo)
    {
        m_Icon.InitIcon(medalInfo);
        m_Name.text = medalInfo != null ? medalInfo.m_strName : string.Empty;
    }

    public void FreeResources()
    {
        m_Icon.FreeResources();
        m_Name.text = string.Empty;
    }
}
