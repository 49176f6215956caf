using System.Collections.Generic;
using LoveDance.Client.Logic.Medal;
using UnityEngine;

/// <summary>
/// The info card's page of the medals a player wears: one per place (medal type), by medal id.
/// </summary>
public class MedalUI_MedalInfoCardEquip : MonoBehaviour
{
    [SerializeField]
    private MedalGlodIcon[] m_EquipIcons = new MedalGlodIcon[0];

    private Dictionary<int, int> m_DicEquipMedal = new Dictionary<int, int>();

    /// <summary>
    /// Medal type (the place worn) to medal id.
    /// </summary>
    public Dictionary<int, int> DicEquipMedal
    {
        get { return m_DicEquipMedal; }
    }

    /// <summary>
    /// The worn medals in order of place, spare icons hidden.
    /// </summary>
    public void ShowMedalUsingPage()
    {
        List<int> types = new List<int>(m_DicEquipMedal.Keys);
        types.Sort();
        for (int i = 0; i < m_EquipIcons.Length; ++i)
        {
            if (i < types.Count)
            {
                m_EquipIcons[i].InitIcon(MedalData.GetMedalInfo(m_DicEquipMedal[types[i]]));
            }
            else
            {
                m_EquipIcons[i].FreeResources();
            }
        }
    }

    public void ClearAllEquipResources()
    {
        for (int i = 0; i < m_EquipIcons.Length; ++i)
        {
            m_EquipIcons[i].FreeResources();
        }
    }
}
