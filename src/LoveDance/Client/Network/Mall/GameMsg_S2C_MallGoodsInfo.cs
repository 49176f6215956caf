namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// The goods of the mall, by goods id, for the MallGoodType asked.
    /// </summary>
    public class GameMsg_S2C_MallGoodsInfo : GameMsgBase
    {
        public byte nGoodType = 0;
        public XQHashtable aGoodMap = new XQHashtable();

        public GameMsg_S2C_MallGoodsInfo()
            : base((int)GameMsgType.MSG_S2C_MALL_GETGOODSRESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nGoodType = DataIn.GetByte();
            aGoodMap = MallGood.DecodeMap(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallGoodsInfo();
        }
    }
}
