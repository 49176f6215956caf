/*
 * Decodes the goods answered for a MALL_SOME request; MallGood.DecodeMap reads the whole body, and
 * the table it returns replaces aGoodMap outright instead of being merged into it.
 */
namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// The goods a MALL_SOME request listed, by goods id.
    /// </summary>
    public class GameMsg_S2C_MallSomeGoodsResult : GameMsgBase
    {
        public XQHashtable aGoodMap = new XQHashtable();

        public GameMsg_S2C_MallSomeGoodsResult()
            : base((int)GameMsgType.MSG_S2C_MallSomeGoodsResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            aGoodMap = MallGood.DecodeMap(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallSomeGoodsResult();
        }
    }
}
