using UnityEngine;

/// <summary>
/// A level button of the suit preview: clicking it shows the suit's effects of that level.
/// </summary>
public class ClothEffect_DetailItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelLevel;
    [SerializeField]
    private GameObject m_Selected;

    private ushort m_Level = 0;
    private ClothEffect_DetailPreview m_Preview = null;

    public ushort Level
    {
        get { return m_Level; }
    }

    public void InitItem(ushort level, ClothEffect_DetailPreview preview)
    {
        m_Level = level;
        m_Preview = preview;
        m_LabelLevel.text = level.ToString();
        OnChooseItem(false);
    }

    public void OnChooseItem(bool bChoose)
    {
        m_Selected.SetActive(bChoose);
    }

    void OnClick()
    {
        if (m_Preview != null)
        {
            m_Preview.RefreshClothEffectItem(this);
        }
    }
}
