/*
 * The regular message tab. Opening it hides the option popup and reloads the list; delete-all
 * clears every message, then shows the empty tip.
 */
using UnityEngine;

public class MsgBoxUI_Normal : MonoBehaviour
{
    [SerializeField]
    MsgBoxUI_ItemList m_MsgBoxList;

    [SerializeField]
    GameObject m_MsgOptionListObj;

    public void InitNormal()
    {
        m_MsgOptionListObj.SetActive(false);
        m_MsgBoxList.RefresItems();
    }

    public void ClearNormal()
    {
        m_MsgOptionListObj.SetActive(false);
    }

    void OnClick_DelAll()
    {
        m_MsgBoxList.ClearMsgItems();
        m_MsgBoxList.RefreshTipState(true);
    }
}
