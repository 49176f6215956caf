using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.MagicArray;

/// <summary>
/// The magic array exchange panel: the exchange list the server sent (MagicArrayData), a page at a
/// time, one MagicArray_ExchangeItem per slot; the page label reads "page/pages".
/// </summary>
public class MagicArray_ExchangeControl : MonoBehaviour
{
    [SerializeField]
    private MagicArray_ExchangeItem[] m_Items;
    [SerializeField]
    private UILabel m_LabelPage;

    private int m_nPage = 0;

    /// <summary>
    /// Shows the first page of the list as the server last sent it.
    /// </summary>
    public void RequestExchangeList()
    {
        m_nPage = 0;
        ShowPage();
    }

    public void ClearExchangeInfo()
    {
        m_nPage = 0;
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].gameObject.SetActive(false);
        }
    }

    private int PageCount()
    {
        int count = MagicArrayData.m_ListExchangeInfo == null ? 0 : MagicArrayData.m_ListExchangeInfo.Count;
        int pages = (count + m_Items.Length - 1) / m_Items.Length;
        return pages > 0 ? pages : 1;
    }

    private void ShowPage()
    {
        List<MagicArrayExchangeInfo> infos = new List<MagicArrayExchangeInfo>();
        if (MagicArrayData.m_ListExchangeInfo != null)
        {
            infos = MagicArrayData.GetExchangListBytePage(m_nPage, m_Items.Length);
        }
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].gameObject.SetActive(i < infos.Count);
            if (i < infos.Count)
            {
                m_Items[i].SetExchange(infos[i]);
            }
        }
        m_LabelPage.text = (m_nPage + 1) + "/" + PageCount();
    }

    private void OnClickPrevPage()
    {
        if (m_nPage > 0)
        {
            m_nPage--;
            ShowPage();
        }
    }

    private void OnClickNextPage()
    {
        if (m_nPage + 1 < PageCount())
        {
            m_nPage++;
            ShowPage();
        }
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
