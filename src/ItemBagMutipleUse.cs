/*
 * A dialog for using several copies of one bag item in a single request. InitData fills in the
 * title and the total and resets the count to 1. The add button raises the count by one on a tap,
 * or repeatedly while held, with Update doing the repeats and the count capped at the total.
 * OnConfirmClick checks the typed count and opens a yes/no box whose callback, ConfirmUseItem,
 * sends the request and waits for a reply. OnUseSuc, registered in Start, shows the server's
 * result and closes the dialog through OnCancelClick, which clears the state for the next
 * InitData.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class ItemBagMutipleUse : NetMonoBehaviour
{
    [SerializeField] private UILabel m_Title;

    [SerializeField] private UIInput m_InputLabel;

    /// <summary>
    /// 一共多少个
    /// </summary>
    [SerializeField] private UILabel m_TotalLabel;

    /// <summary>
    /// 道具不足的颜色
    /// </summary>
    [SerializeField] private Color m_colorRed;

    /// <summary>
    /// True while the add button is held down; Update repeats the add only while this is set.
    /// </summary>
    bool m_isPress = false;

    string m_tips = string.Empty;

    /// <summary>
    /// Hold time gathered toward the next repeat; OnPressAdd resets it to zero on release.
    /// </summary>
    float m_PressTime = 0.0f;

    [SerializeField] private GameObject m_addBtn;

    /// <summary>
    /// Delay before the next repeat: it starts at 0.3 s, drops by 0.02 after each repeat, is
    /// floored at 0.03 s and is reset to 0.3 on release.
    /// </summary>
    float m_intervalTime = 0.3f;

    CItemBase m_itemBase = null;

    int m_totalCount = 0;

    int m_count = 0;

    /// <summary>
    /// Repeats made during the current hold; on release, zero means the press was a tap.
    /// </summary>
    int m_addCount = 0;

    /// <summary>
    /// Example: 0.3 s of holding gives the first +1, then the gaps shrink to 0.28, 0.26 and so on,
    /// reaching the 0.03 s floor after about fourteen repeats.
    /// </summary>
    private void Update()
    {
        if (m_isPress)
        {
            m_PressTime += Time.deltaTime;
            if (m_PressTime > m_intervalTime)
            {
                // Subtracting the interval instead of zeroing keeps the extra time from a long
                // frame toward the next step.
                m_PressTime -= m_intervalTime;
                m_intervalTime -= 0.02f;
                if (m_intervalTime < 0.03f)
                {
                    m_intervalTime = 0.03f;
                }
                m_addCount++;
                m_count++;
                // Caps the count at the total, so holding past it leaves the input at the maximum.
                if (m_count > m_totalCount)
                {
                    m_count = m_totalCount;
                }
                m_InputLabel.text = m_count.ToString();
            }
        }

    }

    private void Start()
    {
        // Both listeners are added once, when the object first starts, and are not removed by
        // OnCancelClick.
        UIEventListener.Get(m_addBtn).onPress += OnPressAdd;
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UseMutipleItemSuc, OnUseSuc);
    }

    private void OnCancelClick()
    {
        m_itemBase = null;
        m_totalCount = 0;
        // The count goes back to 1, matching the "1" that InitData puts in the input.
        m_count = 1;
        m_tips = string.Empty;
        m_isPress = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// itemBase must be non-null because its name is read for the title; the title template gets an
    /// empty first argument, then the count and the name.
    /// </summary>
    public void InitData(string tips, int itemCount, LoveDance.Client.Network.Item.CItemBase itemBase)
    {
        m_tips = tips;
        m_TotalLabel.text = "/" + itemCount.ToString();
        m_InputLabel.text = "1";
        m_count = 1;
        m_totalCount = itemCount;
        m_Title.text = SystemTips.GetTipsContent("MutipleItemUse_UseTitle", new string[] { string.Empty, itemCount.ToString(), itemBase.ItemInfo.m_strName });
        m_itemBase = itemBase;
    }

    private void OnConfirmClick()
    {
        // TryParse writes straight into m_count, which is the value ConfirmUseItem later sends.
        if (int.TryParse(m_InputLabel.text, out m_count))
        {
            if (m_count == 0)
            {
                // A count of zero is refused here, before any request is sent.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MutipleItemUse_ItemNull"), null);
            }
            else if (m_count > m_totalCount)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MutipleItemUse_ItemNotEnough"), null);
            }
            else
            {
                //使用箱子消息放在确认框里边，这样再开箱时候不会收不到消息
                TipsBoxMgr.ShowYesNoTipsBox(m_tips, ConfirmUseItem, m_itemBase);
            }
        }
        else
        {
            // Text that is not a number is put back to "1".
            m_InputLabel.text = "1";
        }
        
    }

    /// <summary>
    /// Yes-callback of the confirm box; param is the m_itemBase passed to ShowYesNoTipsBox.
    /// </summary>
    void ConfirmUseItem(object param)
    {
        CItemBase itemBase = (CItemBase)param;

        Item_Column column = (Item_Column)itemBase.m_nColumn;

        ushort nIndex = itemBase.m_nIndex;

        // The range test relies on the enum order from ItemPlayerColumn_Normal through
        // ItemPlayerColumn_BadgeBox; items in other columns send nothing and the dialog stays
        // open.
        if ((column >= Item_Column.ItemPlayerColumn_Normal && column <= Item_Column.ItemPlayerColumn_BadgeBox)
            || column == Item_Column.ItemPlayerColumn_WeddingRing)
        {
            // For pack or box expanding items the dialog is closed right after sending; the count
            // is already in the message, and the wait below still starts.
            NetworkMgr.SendMsg(new GameMsg_C2S_UseMutipleItem() { nColumn = itemBase.m_nColumn, nIndex = nIndex, nItemId = itemBase.m_ItemInfo.m_nType, nCount = m_count });

            //使用小箱子功能或者扩大背包功能直接关闭窗口
            if (itemBase.ItemInfo.IsPacketExpandable()
                || itemBase.ItemInfo.IsBoxExpandable()
                || itemBase.ItemInfo.IsDynamicBoxExpandable())
            {
                OnCancelClick();
            }

            //因为批量使用道具不会收到使用道具成功的消息，所以这边监听批量处理失败、批量使用批量使用成功、开箱结果、开启包裹等消息
            MsgWaitControl.StartWaiting(new GameMsgType[]{ GameMsgType.MSG_S2C_UseItemFailed,
                                                GameMsgType.MSG_S2C_UseMutipleItemSuc,
                                                GameMsgType.MSG_S2C_OpenBoxResult,
                                                GameMsgType.MSG_S2C_OpenPackageResult});
        }
    }

    void OnUseSuc(GameMsgBase msg)
    {
        GameMsg_S2C_UseMutipleItemSuc rev = msg as GameMsg_S2C_UseMutipleItemSuc;
        // The item type comes from the reply, not from m_itemBase, so the message still shows
        // after m_itemBase has been cleared.
        LoveDance.Client.Data.Item.CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(rev.nTypeId);
        if (itemInfo != null)
        {
            string tips = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", new string[] { string.Empty, rev.nCount.ToString(), itemInfo.m_strName });
            // The server's own text goes on a new line under the formatted success text.
            tips = tips + "\n" + rev.nStr;
            // The dialog closes only when the player presses OK.
            TipsBoxMgr.ShowOKTipsBox(tips, OnCancelClick);
        }
        else
        {
            // With an unknown type id, no box is shown and the dialog closes at once.
            OnCancelClick();
        }
    }

    void OnSubmit(string text)
    {
        if (int.TryParse(text,out m_count))
        {
            // A count above the total only turns the label red here; OnConfirmClick still refuses
            // it.
            if(m_count>m_totalCount)
            {
                m_InputLabel.label.color = m_colorRed;
            }
        }
        else
        {
            m_InputLabel.text = "1";
        }
        
    }

    /// <summary>
    /// A press starts the repeats in Update; on release, a press with no repeats counts as one tap,
    /// and the hold state is then reset.
    /// </summary>
    void OnPressAdd(GameObject go, bool isPress)
    {
        m_isPress = isPress;
        if (!isPress)
        {
            if (m_addCount == 0)
            {
                m_count++;
                if (m_count > m_totalCount)
                {
                    m_count = m_totalCount;
                }
                m_InputLabel.text = m_count.ToString();
            }
            m_PressTime = 0.0f;
            m_addCount = 0;
            m_intervalTime = 0.3f;
        }
    }

}
