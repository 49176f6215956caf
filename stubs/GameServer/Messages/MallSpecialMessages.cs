// Stand-in of the game server: its side of the special mall's messages. Requests are decoded as the client's
// doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_RequestMallSpecialPage : GameMsgBase
    {
        public byte m_Type;
        public bool m_IsSearch;
        public string m_Keywords;
        public ushort m_Page;
        public ushort m_Count;

        public GameMsg_C2S_RequestMallSpecialPage()
            : base((int)GameMsgType.MSG_C2S_RequestMallSpecialPage)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Type = DataIn.GetByte();
            m_IsSearch = DataIn.GetBool();
            m_Keywords = DataIn.GetPerfixString();
            m_Page = DataIn.GetUShort();
            m_Count = DataIn.GetUShort();
            return true;
        }
    }

    /// <summary>
    /// Each sale's state, title and seconds left (SpecialMall.Sale).
    /// </summary>
    public class GameMsg_S2C_MallSpecialInfo : GameMsgBase
    {
        public readonly List<SpecialMall.SaleState> m_Sales = new List<SpecialMall.SaleState>();

        public GameMsg_S2C_MallSpecialInfo()
            : base((int)GameMsgType.MSG_S2C_MallSpecialInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            foreach (SpecialMall.SaleState sale in m_Sales)
            {
                DataOut.PutByte(sale.State);
                DataOut.PutPerfixString(sale.Title);
                DataOut.PutUInt(sale.Seconds);
            }
            return true;
        }
    }

    /// <summary>
    /// A page of a sale: the group buying's goods add their buyers, the limited edition's their stock and
    /// both whether the role bought one (this stand-in serves no purchase: no buyers, none bought); the
    /// auction's are the items alone.
    /// </summary>
    public class GameMsg_S2C_MallSpecialPage : GameMsgBase
    {
        public byte m_Type;
        public bool m_IsSearch;
        public string m_Keywords;
        public ushort m_Page;
        public ushort m_Total;
        public readonly List<SpecialMall.Goods> m_Goods = new List<SpecialMall.Goods>();

        public GameMsg_S2C_MallSpecialPage(byte type)
            : base((int)(type == SpecialMall.GroupBuying ? GameMsgType.MSG_S2C_GroupBuyingPage : type == SpecialMall.LimitedEdition ? GameMsgType.MSG_S2C_LimitedEditionPage : GameMsgType.MSG_S2C_AuctionPage))
        {
            m_Type = type;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsSearch);
            DataOut.PutPerfixString(m_Keywords);
            DataOut.PutUShort(m_Page);
            DataOut.PutUShort(m_Total);
            DataOut.PutUShort((ushort)m_Goods.Count);
            foreach (SpecialMall.Goods goods in m_Goods)
            {
                if (m_Type != SpecialMall.Auction)
                {
                    DataOut.PutUShort(goods.Index);
                }
                DataOut.PutUInt(goods.ItemID);
                DataOut.PutUShort(goods.Count);
                DataOut.PutInt(0);
                if (m_Type != SpecialMall.Auction)
                {
                    DataOut.PutByte(goods.OrgPayType);
                    DataOut.PutUInt(goods.OrgPrice);
                    DataOut.PutByte(goods.SalePayType);
                    DataOut.PutUInt(goods.SalePrice);
                    DataOut.PutUInt(m_Type == SpecialMall.GroupBuying ? 0u : goods.Stock);
                    DataOut.PutBool(false);
                }
            }
            return true;
        }
    }
}
