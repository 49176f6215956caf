// Stand-in of the game server: the special mall's sales, read from res/Data/MallSpecial.txt (the goods) and
// res/Data/MallSpecialSale.txt (each sale's title and daily hours); goods are searched by their names in
// res/Data/ItemData.txt.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class SpecialMall
    {
        public const byte GroupBuying = 1;
        public const byte LimitedEdition = 2;
        public const byte Auction = 3;

        public class Goods
        {
            public byte Sale;
            public ushort Index;
            public uint ItemID;
            public ushort Count;
            public byte OrgPayType;
            public uint OrgPrice;
            public byte SalePayType;
            public uint SalePrice;
            public uint Stock;
            public string Name;
        }

        public class SaleState
        {
            public byte State;
            public string Title = string.Empty;
            public uint Seconds;
        }

        private readonly List<Goods> m_Goods = new List<Goods>();
        private readonly Dictionary<byte, string[]> m_Sales = new Dictionary<byte, string[]>();

        public SpecialMall()
        {
            Dictionary<string, string> names = new Dictionary<string, string>();
            foreach (string[] row in Tables.Rows("ItemData.txt"))
            {
                names[row[0]] = row[1];
            }
            foreach (string[] row in Tables.Rows("MallSpecial.txt"))
            {
                Goods goods = new Goods();
                goods.Sale = byte.Parse(row[0]);
                goods.Index = (ushort)m_Goods.FindAll(g => g.Sale == goods.Sale).Count;
                goods.ItemID = uint.Parse(row[1]);
                goods.Count = ushort.Parse(row[2]);
                goods.OrgPayType = byte.Parse(row[3]);
                goods.OrgPrice = uint.Parse(row[4]);
                goods.SalePayType = byte.Parse(row[5]);
                goods.SalePrice = uint.Parse(row[6]);
                goods.Stock = uint.Parse(row[7]);
                names.TryGetValue(row[1], out goods.Name);
                m_Goods.Add(goods);
            }
            foreach (string[] row in Tables.Rows("MallSpecialSale.txt"))
            {
                m_Sales[byte.Parse(row[0])] = row;
            }
        }

        /// <summary>
        /// Before the day's start hour a sale comes soon (seconds to the start), then is on sale (seconds to
        /// the end), then finished; a sale not in the table is not open (GroupBuyingState).
        /// </summary>
        public SaleState State(byte sale, DateTime now)
        {
            SaleState state = new SaleState();
            string[] row;
            if (!m_Sales.TryGetValue(sale, out row))
            {
                return state;
            }
            state.Title = row[1];
            DateTime start = now.Date.AddHours(int.Parse(row[2]));
            DateTime end = now.Date.AddHours(int.Parse(row[3]));
            if (now < start)
            {
                state.State = 1;
                state.Seconds = (uint)(start - now).TotalSeconds;
            }
            else if (now < end)
            {
                state.State = 2;
                state.Seconds = (uint)(end - now).TotalSeconds;
            }
            else
            {
                state.State = 3;
            }
            return state;
        }

        /// <summary>
        /// The sale's goods (those whose name holds the keywords, for a search), the page asked for or the
        /// last one.
        /// </summary>
        public GameMsg_S2C_MallSpecialPage Page(GameMsg_C2S_RequestMallSpecialPage request)
        {
            List<Goods> found = m_Goods.FindAll(g => g.Sale == request.m_Type
                && (!request.m_IsSearch || (g.Name != null && g.Name.IndexOf(request.m_Keywords, StringComparison.OrdinalIgnoreCase) >= 0)));
            int count = Math.Max(1, (int)request.m_Count);
            int page = Math.Min(request.m_Page, Math.Max(0, (found.Count + count - 1) / count - 1));
            GameMsg_S2C_MallSpecialPage reply = new GameMsg_S2C_MallSpecialPage(request.m_Type);
            reply.m_IsSearch = request.m_IsSearch;
            reply.m_Keywords = request.m_Keywords;
            reply.m_Page = (ushort)page;
            reply.m_Total = (ushort)found.Count;
            reply.m_Goods.AddRange(found.GetRange(page * count, Math.Min(count, found.Count - page * count)));
            return reply;
        }
    }
}
