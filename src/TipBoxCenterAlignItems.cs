/*
 * Shows a yes/no tip box that lists items with their counts, laid out by a UICenterAlignGrid.
 * ShowItemsTip sets the title, text and callbacks, then starts InitItems by name. InitItems fills
 * pooled item nodes, hides the unused ones and lays out the grid again. Either button runs its
 * callback if one was given and then hides the box.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipBoxCenterAlignItems : MonoBehaviour
{
    [SerializeField] GlobUI_GoodsItem m_preItem;
    [SerializeField] UICenterAlignGrid m_selfGrid;
    [SerializeField] UILabel m_txtTitle;
    [SerializeField] UILabel m_txtData;
    [SerializeField] UISprite m_LoadingAni;
    [SerializeField] BoxCollider m_LoadingBlock;

    private OnClickYesOrNo m_callBackClickYes;
    private OnClickYesOrNo m_callBackClickNo;

    private List<GlobUI_GoodsItem> m_listItem = new List<GlobUI_GoodsItem>();
    private int m_nUsePos;

    public bool Loading
    {
        set
        {
            if (m_LoadingAni != null)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            if (m_LoadingBlock != null)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
        }
    }   

    public void ShowItemsTip(List<uint> listItemID, List<ushort> listCount, OnClickYesOrNo yesFun, string strData)
    {
        // The short overload uses the normal item tip title and has no "no" callback.
        ShowItemsTip(listItemID, listCount, yesFun, null, LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Item_NormalTip"), strData);
    }

    public void ShowItemsTip(List<uint> listItemID, List<ushort> listCount, OnClickYesOrNo yesFun, OnClickYesOrNo noFun, string strTitle, string strData)
    {
        this.gameObject.SetActive(true);
        m_txtTitle.text = strTitle;
        m_txtData.text = strData;
        m_callBackClickYes = yesFun;
        m_callBackClickNo = noFun;

        // Both lists are packed into one object because starting a coroutine by name passes a
        // single argument.
        List<object> param = new List<object>();
        param.Add((object)listItemID);
        param.Add((object)listCount);

        // Stopped by the same name so a newer call replaces an earlier one.
        StopCoroutine("InitItems");
        StartCoroutine("InitItems", (object)param);
    }

    private void InitItems(object objParam)
    {
        List<object> param = (List<object>)objParam;
        List<uint> listItemID = (List<uint>)param[0];
        List<ushort> listCount = (List<ushort>)param[1];

        Loading = true;
        m_nUsePos = 0;

        // listCount is read at the same index, so it must hold at least as many entries as
        // listItemID.
        for (int i = 0; i < listItemID.Count; i++)
        {
            GlobUI_GoodsItem gtItem = GetEmptyItemNode();
            gtItem.InitGlobItem(listItemID[i], listCount[i], 0);
        }

        // m_nUsePos equals the number of items filled, so all nodes after them are hidden: 2 items
        // with 5 nodes hides nodes 2 to 4.
        FreeEmptyItemNode(m_nUsePos);
        m_selfGrid.RefreshAllPos();

        Loading = false;
    }

    public void OnClickOK()
    {
        if (m_callBackClickYes != null)
        {
            m_callBackClickYes();
        }
        // Hidden after the callback, so the callback runs while the box is still active.
        this.gameObject.SetActive(false);
    }

    public void OnClickNO()
    {
        if (m_callBackClickNo != null)
        {
            m_callBackClickNo();
        }
        this.gameObject.SetActive(false);
    }

    private GlobUI_GoodsItem GetEmptyItemNode()
    {
        GlobUI_GoodsItem gtItem = null;
        // New nodes are made only when all pooled ones are in use; the grid keeps them in the
        // order added, which is their layout order.
        if (m_listItem.Count <= m_nUsePos)
        {

            GameObject emptyNode = (GameObject)Instantiate(m_preItem.gameObject);
            emptyNode.transform.localScale = Vector3.one;
            gtItem = emptyNode.GetComponent<GlobUI_GoodsItem>();
            m_listItem.Add(gtItem);
            m_selfGrid.AddItemToGrid(emptyNode);
        }
        else
        {
            gtItem = m_listItem[m_nUsePos];
        }

        gtItem.gameObject.SetActive(true);
        m_nUsePos++;

        return gtItem;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if (nPos >= m_listItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_listItem.Count; i++)
        {
            m_listItem[i].gameObject.SetActive(false);
        }
    }

    public delegate void OnClickYesOrNo();
}
