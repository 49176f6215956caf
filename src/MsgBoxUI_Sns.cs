/*
 * Counts sns pages and starts the list on page 0. It uses ceiling division: 23 entries at 5 per
 * page gives (23 + 4) / 5 = 5 pages, and an ItemCount of 0 gives 0 instead of dividing by zero.
 */
using UnityEngine;

public class MsgBoxUI_Sns : MonoBehaviour
{
    [SerializeField]
    MsgBoxUI_Ctrl m_MainCtrl;

    [SerializeField]
    MsgBoxUI_SnsList m_SnsList;

    [SerializeField]
    int m_nItemCount;
    public int ItemCount { get { return m_nItemCount; } }

    int m_nMaxCount;
    public int MaxCount { get { return m_nMaxCount; } }

    public void InitSns()
    {
        if (ItemCount == 0)
        {
            m_nMaxCount = 0;
        }
        else
        {
            m_nMaxCount = (MsgBoxData.SnsCount + ItemCount - 1) / ItemCount;
        }
        m_SnsList.InitSnsList(0);
    }

    public void RefreshSns()
    {
        m_SnsList.RefreshSnsList();
    }
}
