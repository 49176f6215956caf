/*
 * Holds one confirm request at a time. Both show methods first clear any earlier callbacks and
 * data, then store the new ones with the owner and activate the box through Show. A click on OK or
 * cancel copies the stored callbacks and data into locals, hides the box and clears the fields,
 * and only then invokes them. Only the OK path reads the checkbox.
 */
using UnityEngine;
using LoveDance.Client.Common;

/// <summary>
/// The magic array window's confirm box: the text, OK and cancel, and a "don't ask again" box; when
/// it is ticked, OK tells the window (SetNeedShowTips(false)) before the OK callback runs.
/// </summary>
public class MagicArray_TipsControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelTips;
    [SerializeField]
    private UICheckbox m_NoMoreTips;

    /// <summary>
    /// Each request sets either the plain pair or the with-data pair, never both, because both show
    /// methods call ClearTipBox first. The click handlers call whichever of the two is non-null.
    /// </summary>
    private Callback m_OnOK = null;
    private Callback m_OnCancel = null;
    private Callback<object> m_OnOKWithData = null;
    private Callback<object> m_OnCancelWithData = null;
    private object m_OKData = null;
    private object m_CancelData = null;
    private GameObject m_Owner = null;

    public void ShowTipBoxNoData(string tips, Callback onOK, Callback onCancel, GameObject owner)
    {
        ClearTipBox();
        m_OnOK = onOK;
        m_OnCancel = onCancel;
        Show(tips, owner);
    }

    public void ShowTipBoxWithData(string tips, Callback<object> onOK, object okData, Callback<object> onCancel, object cancelData, GameObject owner)
    {
        ClearTipBox();
        m_OnOKWithData = onOK;
        m_OKData = okData;
        m_OnCancelWithData = onCancel;
        m_CancelData = cancelData;
        Show(tips, owner);
    }

    private void Show(string tips, GameObject owner)
    {
        m_Owner = owner;
        m_LabelTips.text = tips;
        // Unticked on every show, so a tick from an earlier question does not carry over to the
        // next one.
        m_NoMoreTips.isChecked = false;
        gameObject.SetActive(true);
    }

    public void ClearTipBox()
    {
        m_OnOK = null;
        m_OnCancel = null;
        m_OnOKWithData = null;
        m_OnCancelWithData = null;
        m_OKData = null;
        m_CancelData = null;
        m_Owner = null;
    }

    private void OnClickOK()
    {
        // With no owner there is no receiver for the message, so a ticked box then closes like a
        // plain OK.
        if (m_NoMoreTips.isChecked && m_Owner != null)
        {
            m_Owner.SendMessage("SetNeedShowTips", false);
        }
        Callback onOK = m_OnOK;
        Callback<object> onOKWithData = m_OnOKWithData;
        object okData = m_OKData;
        // Hiding and clearing before calling back means a callback that opens a new tip box
        // through this control keeps its new callbacks. The locals above still hold the old ones
        // for the calls below.
        gameObject.SetActive(false);
        ClearTipBox();
        if (onOK != null)
        {
            onOK();
        }
        if (onOKWithData != null)
        {
            onOKWithData(okData);
        }
    }

    private void OnClickCancel()
    {
        // Same copy, hide, clear, then call order as OK. Cancel never reads the checkbox, so a
        // tick is ignored here.
        Callback onCancel = m_OnCancel;
        Callback<object> onCancelWithData = m_OnCancelWithData;
        object cancelData = m_CancelData;
        gameObject.SetActive(false);
        ClearTipBox();
        if (onCancel != null)
        {
            onCancel();
        }
        if (onCancelWithData != null)
        {
            onCancelWithData(cancelData);
        }
    }
}
