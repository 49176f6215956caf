using System.Collections.Generic;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A page of the auction's goods as asked (search or not, its keywords): the page, how many goods
    /// in all, and the page's goods.
    /// </summary>
    public class GameMsg_S2C_AuctionPage : GameMsgBase
    {
        public bool m_IsSearch = false;
        public string m_Keywords = string.Empty;
        public ushort m_Page = 0;
        public ushort m_Total = 0;
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

        public GameMsg_S2C_AuctionPage()
            : base((int)GameMsgType.MSG_S2C_AuctionPage)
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
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ItemList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AuctionPage();
        }
    }
}
