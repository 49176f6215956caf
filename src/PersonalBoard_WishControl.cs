/*
 * Shows the player's wish list on the personal board and handles buying and removing items.
 * ShowWishItem asks the server for the list. OnGetDesireListSuc appends the ids, prepares the grid
 * and sets m_bListInit. A PersonalBoard_WishUnit then calls RequestSearch, RequestWishInfo clamps
 * the page and slices the ids, and InitList waits for the flag, hands the slice to the unit and
 * writes a "current/total" label. Removal sends a request and waits for either reply: success
 * drops the id and refreshes the current page, failure shows a tip. Network handlers are
 * registered in Start.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using UnityEngine;

public class PersonalBoard_WishControl: NetMonoBehaviour
{
    [SerializeField]
    private PersonalBoard_WishList m_WishList = null;

    [SerializeField]
    private PlayMakerFSM m_FsmWishControl = null;

    [SerializeField]
    private UILabel m_LabelPage = null;

    [SerializeField]
    private UISprite m_SpriteScollBar = null;

    [SerializeField]
    private UISprite m_SpriteScollBarBack = null;

    private bool m_bListInit = false;

    private PersonalBoard_WishUnit m_WishUnit;

    /// <summary>
    /// Only OnGetDesireListSuc fills this, by appending; ClearWishInfo empties it between openings
    /// so entries do not appear twice.
    /// </summary>
    private List<uint> m_WishItemIdList = new List<uint>();

    private int m_nPageCount = 2; //每页2个

    public void ShowWishItem()
    {
        GetWishList();
    }

    /// <summary>
    /// 清掉愿望列表
    /// </summary>
    public void ClearWishInfo()
    {
        // Ends any InitList still waiting.
        StopAllCoroutines();

        if (m_WishUnit != null)
        {
            m_WishUnit.OnCellHide();
        }

        m_WishItemIdList.Clear();

        m_SpriteScollBar.gameObject.SetActive(false);
        m_SpriteScollBarBack.gameObject.SetActive(false);
    }

    public void DestorySearch(PersonalBoard_WishUnit wishUnit)
    {
        m_WishUnit = null;
    }

    public void RequestSearch(PersonalBoard_WishUnit wishUnit)
    {
        m_WishUnit = wishUnit;

        RequestWishInfo(wishUnit.WishPage, wishUnit.WishCount);
    }

    /// <summary>
    /// 请求购买请求道具
    /// </summary>
    /// <param name="itemID"></param>
    public void RequestBuyItem(uint itemID)
    {
        // Sends the one item to the mall cart as a wish-cart purchase.
        int cartType = (int)CartControl.CartType.CART_WISH;
        List<uint> ItemList = new List<uint>();
        ItemList.Add(itemID);
        CartControl.CallMallCart((CartControl.CartType)cartType, ItemList);
    }

    /// <summary>
    /// 请求删除的道具
    /// </summary>
    /// <param name="itemID"></param>
    public void RequestDeleteItem(uint itemID)
    {
        GameMsg_C2S_RemoveDesireItem removeDesireItem = new GameMsg_C2S_RemoveDesireItem();
        removeDesireItem.m_nTypeID = itemID;
        NetworkMgr.SendMsg(removeDesireItem);
        // Both replies are listed, so waiting ends whichever arrives.
        MsgWaitControl.StartWaiting(new GameMsgType[]
                    {
                         GameMsgType.MSG_S2C_RemoveDesireSuc,
                        GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL
                    });
    }
    void Start()
    {
        // Replies arriving before Start are not handled here.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_GetDesireListSuc, OnGetDesireListSuc);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL, OnRemoveDesireFail);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RemoveDesireSuc, OnRemoveDesireSuc);
    }

    private void GetWishList()
    {
        GameMsg_C2S_GetDesireList msg = new GameMsg_C2S_GetDesireList();
        NetworkMgr.SendMsg(msg);
        MsgWaitControl.StartWaiting(new GameMsgType[]
                    {
                        GameMsgType.MSG_S2C_GetDesireListSuc,
                    });
    }

    private void RequestWishInfo(int page, int count)
    {
            int length = m_WishItemIdList.Count;
            // Page total rounded up, at least 1, and the page clamped to the last. Example: 3 ids,
            // 2 per page gives 2 pages; a request for page 2 becomes page 1, indices 2 to 3, so
            // only index 2. An empty list yields page 0 and no ids.
            int pg = length / count;
            if(length % count > 0)
                pg++;
            if(pg == 0)
                pg = 1;
            if(page >= pg)
                page = pg - 1;
            List<uint> searChresult = new List<uint>();
            for (int i = page * count; i < page * count + count; i++)
            {
                if ((i >= 0) && (i < length))
                {
                    searChresult.Add(m_WishItemIdList[i]);
                }
                else
                {
                    break;
                }
            }
            // A newer request replaces any InitList still waiting.
            StopAllCoroutines();
            StartCoroutine(InitList(page, m_WishItemIdList.Count, searChresult));
    }

    IEnumerator InitList(int page, int totle, List<uint> wishItemIdList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }

        m_WishUnit.InitWishList(page, totle, wishItemIdList);

        int tempTotalCount = totle;
        int tempPageCount = m_WishUnit.WishCount;

        int tempTotalPage = ((tempTotalCount % tempPageCount) == 0) ? (tempTotalCount / tempPageCount) : ((tempTotalCount / tempPageCount) + 1);
        // An empty list still shows "1/1".
        if (tempTotalPage == 0)
            tempTotalPage ++;
        m_LabelPage.text = (page + 1).ToString() + "/" + tempTotalPage.ToString();

        m_SpriteScollBar.gameObject.SetActive(true);
        m_SpriteScollBarBack.gameObject.SetActive(true);
    }

    /// <summary>
    /// 删除愿望道具成功消息处理
    /// </summary>
    /// <param name="msg"></param>
    void OnRemoveDesireSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDesireSuc msgSuc = (GameMsg_S2C_RemoveDesireSuc)msg;
        if (msgSuc != null)
        {
            // An id not in the list changes nothing, but the current page is still refreshed.
            if (m_WishItemIdList.Contains(msgSuc.m_nTypeID))
            {
                m_WishItemIdList.Remove(msgSuc.m_nTypeID);
            }

            m_WishList.RefreshCurrent();

        }
    }

    /// <summary>
    /// 删除愿望道具失败消息处理
    /// </summary>
    /// <param name="msg"></param>
    void OnRemoveDesireFail(GameMsgBase msg)
    {
        // Direct cast: the handler is registered only for the remove-failure message.
        GameMsg_S2C_RemoveDesireItemFail msgFail = (GameMsg_S2C_RemoveDesireItemFail)msg;

        // The error key from the message is mapped to tip text and shown in an OK box.
        string strConText = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent(msgFail.m_strEorror);
        TipsBoxMgr.ShowOKTipsBox(strConText, null);
    }


    private void OnClickWishBlocking()
    {
        m_FsmWishControl.SendEvent("OnClick");
    }

    private void OnGetDesireListSuc(GameMsgBase msg)
    {
        // With a message of another type nothing is added, but the grid is still set up and the
        // flag set.
        GameMsg_S2C_GetDesireListSuc succMsg = msg as GameMsg_S2C_GetDesireListSuc;
        if (succMsg != null)
        {
            m_WishItemIdList.AddRange(succMsg.mListWish);
        }

        m_SpriteScollBar.gameObject.SetActive(false);
        m_SpriteScollBarBack.gameObject.SetActive(false);

        // 初始化 WishList
        m_nPageCount = 2;
        
        m_WishList.ReinitList(m_nPageCount);
        // Set after ReinitList, so InitList calls held earlier continue only once the grid is
        // prepared.
        m_bListInit = true;
    }
}
