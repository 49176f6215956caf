using UnityEngine;
using LoveDance.Client.Logic.MagicArray;

/// <summary>
/// A magic array in the window's list ("MagicArray_" and its index as picture), marked while its
/// free call is ready; a click shows it (MagicArray_ControlWnd.ShowMagicArrayInfo).
/// </summary>
public class MagicArray_MagicItem : DragpanelItem
{
    [SerializeField]
    private UISprite m_Picture;
    [SerializeField]
    private GameObject m_FreeMark;

    private ushort m_nIndex = 0;

    public void SetMagicArray(MagicArrayInfo info)
    {
        m_nIndex = info.m_nIndex;
        m_Picture.spriteName = "MagicArray_" + info.m_nIndex;
        m_FreeMark.SetActive(MagicArrayData.HasFreeCallByIndex(info.m_nIndex));
    }

    private void OnClick()
    {
        MagicArray_ControlWnd wnd = NGUITools.FindInParents<MagicArray_ControlWnd>(gameObject);
        if (wnd != null)
        {
            wnd.ShowMagicArrayInfo(m_nIndex);
        }
    }
}
