/*
 * Decodes one page of limited-edition goods. The layout is the same as the group-buying page,
 * except that each good carries a remaining count where that page has its custom count. The header
 * is the search flag, the prefixed keywords, the page, the total and a ushort goods count.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A page of the limited edition sale as asked (search or not, its keywords): the page, how many
    /// goods in all, and the page's goods.
    /// </summary>
    public class GameMsg_S2C_LimitedEditionPage : GameMsgBase
    {
        public bool m_IsSearch = false;
        public string m_Keywords = string.Empty;
        public ushort m_Page = 0;
        public ushort m_Total = 0;
        public List<LimitedEditionItem> m_ItemList = new List<LimitedEditionItem>();

        public GameMsg_S2C_LimitedEditionPage()
            : base((int)GameMsgType.MSG_S2C_LimitedEditionPage)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsSearch = DataIn.GetBool();
            m_Keywords = DataIn.GetPerfixString();
            m_Page = DataIn.GetUShort();
            m_Total = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LimitedEditionItem item = new LimitedEditionItem();
                item.m_Index = DataIn.GetUShort();
                item.m_Item.doDecode(DataIn);
                item.m_OrgPayType = DataIn.GetByte();
                item.m_OrgPrice = DataIn.GetUInt();
                item.m_SalePayType = DataIn.GetByte();
                item.m_SalePrice = DataIn.GetUInt();
                // This uint is the one field that differs from the group-buying layout. It sits
                // after the sale price and before the bought flag, and swapping the order would
                // misread both.
                item.m_Remainder = DataIn.GetUInt();
                item.m_AlreadyBuy = DataIn.GetBool();
                m_ItemList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LimitedEditionPage();
        }
    }
}
