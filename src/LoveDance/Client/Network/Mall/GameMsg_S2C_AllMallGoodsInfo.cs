namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// One part (m_CurrentIndex of m_Total, from 1) of the whole mall, sent again when it changes.
    /// </summary>
    public class GameMsg_S2C_AllMallGoodsInfo : GameMsgBase
    {
        public ushort m_CurrentIndex = 0;
        public ushort m_Total = 0;
        public XQHashtable aGoodMap = new XQHashtable();

        public GameMsg_S2C_AllMallGoodsInfo()
            : base((int)GameMsgType.MSG_S2C_MALL_ALL_GOODS)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurrentIndex = DataIn.GetUShort();
            m_Total = DataIn.GetUShort();
            aGoodMap = MallGood.DecodeMap(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AllMallGoodsInfo();
        }
    }
}
