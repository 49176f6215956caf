/*
 * A clickable entry for one studio type. The controller sets its highlight, and a click sends the
 * type and that highlight back to the controller.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class StudioUI_CreateItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Select = null;
    [SerializeField]
    private StudioType m_Type = StudioType.None;
    [SerializeField]
    private StudioUI_CreateCtrl m_CrateCtrl = null;
    /// <summary>
    /// Mirrors the highlight: true makes the click enter the existing studio, and false makes it
    /// try to create one.
    /// </summary>
    private bool m_bActive;
    private void Start()
    {

    }

    public void SetState(bool active)
    {
        m_bActive = active;
        m_Select.SetActive(m_bActive);
    }

    private void OnBtnClickEvent()
    {
        if (m_CrateCtrl != null)
        {
            m_CrateCtrl.OnItemClickEvent(m_Type,m_bActive);
        }
    }

    public StudioType GetStudioType()
    {
        return m_Type;
    }
}
