/*
 * Decodes one page of group-buying goods. The header is a search flag, the prefixed keyword
 * string, the page and the total, followed by a ushort count of goods. Each good is read field by
 * field in a fixed order, with the inner item read by its own doDecode between the index and the
 * prices.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A page of the group buying as asked (search or not, its keywords): the page, how many goods in
    /// all, and the page's goods.
    /// </summary>
    public class GameMsg_S2C_GroupBuyingPage : GameMsgBase
    {
        public bool m_IsSearch = false;
        public string m_Keywords = string.Empty;
        public ushort m_Page = 0;
        public ushort m_Total = 0;
        public List<GroupBuyingItem> m_ItemList = new List<GroupBuyingItem>();

        public GameMsg_S2C_GroupBuyingPage()
            : base((int)GameMsgType.MSG_S2C_GroupBuyingPage)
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
                // The field order must match the server exactly: index, item, original pay type
                // and price, sale pay type and price, custom count, then the bought flag. Reading
                // one field out of place shifts every field after it.
                GroupBuyingItem item = new GroupBuyingItem();
                item.m_Index = DataIn.GetUShort();
                item.m_Item.doDecode(DataIn);
                item.m_OrgPayType = DataIn.GetByte();
                item.m_OrgPrice = DataIn.GetUInt();
                item.m_SalePayType = DataIn.GetByte();
                item.m_SalePrice = DataIn.GetUInt();
                item.m_CustomCount = DataIn.GetUInt();
                item.m_AlreadyBuy = DataIn.GetBool();
                m_ItemList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupBuyingPage();
        }
    }
}
