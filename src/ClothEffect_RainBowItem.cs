/*
 * Draws one color's progress as a fill, a label and a completion marker, and opens its preview on
 * click.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class ClothEffect_RainBowItem : MonoBehaviour {

    #region Public Method

    /// <summary>
    /// The fill starts at 0.57 and gains 0.43 across 0 to 100 percent. A value of 50 gives 0.785,
    /// and 100 gives 1.0 and also shows m_GameObjectComp.
    /// </summary>
    public void InitItem(ushort process)
    {
        float fillAmount = (float)(process) / 100f * 0.43f;
        m_SpriteProcess.fillAmount = m_ProcessStartValue + fillAmount;
        m_GameObjectComp.SetActive(process == 100);
        m_LabelProcess.text = process + "%";
    }

    /// <summary>
    /// Hands this item's inspector-set color to the detail panel.
    /// </summary>
    private void OnClickItem()
    {
        m_DetailCtrl.ShowPreview(m_ColorType);
    }

    #endregion

    #region Field

    private const float m_ProcessStartValue = 0.57f;

    [SerializeField]
    private UILabel m_LabelProcess;
    [SerializeField]
    private ClothEffect_LibraryDetailCtrl m_DetailCtrl;
    [SerializeField]
    private ClothEffectSevenColorType m_ColorType;
    [SerializeField]
    private UISprite m_SpriteProcess;
    [SerializeField]
    private GameObject m_GameObjectComp;

    #endregion


}
