/*
 * Counts news pages and starts the list on page 0. It uses ceiling division: 23 news at 5 per page
 * gives (23 + 4) / 5 = 5 pages, and an ItemCount of 0 gives 0 instead of dividing by zero.
 */
using UnityEngine;

public class MsgBoxUI_News : MonoBehaviour
{
    [SerializeField]
    MsgBoxUI_Ctrl m_MainCtrl;

    [SerializeField]
    MsgBoxUI_NewsList m_NewsList;

    [SerializeField]
	int m_nItemCount;
    public int ItemCount { get { return m_nItemCount; } }

    int m_nMaxCount;
    public int MaxCount { get { return m_nMaxCount; } }

    public void InitNews()
    {
        if (ItemCount == 0)
        {
            m_nMaxCount = 0;
        }
        else
        {
            m_nMaxCount = (MsgBoxData.NewsCount + ItemCount - 1) / ItemCount;
        }
        m_NewsList.InitNewsList(0);
    }

    public void RefreshNews()
    {
        m_NewsList.RefreshNewsList();
    }
}
