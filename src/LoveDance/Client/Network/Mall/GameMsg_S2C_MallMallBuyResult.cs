using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// nResult 0 is success, 4 too little money; strReturn is the key of the tips text shown either way;
    /// nBuyFromType is what the purchase was asked with (MallUtil.OnBuy).
    /// </summary>
    public class GameMsg_S2C_MallMallBuyResult : GameMsgBase
    {
        public byte nResult = 0;
        public string strReturn = string.Empty;
        public byte nBuyFromType = 0;

        public GameMsg_S2C_MallMallBuyResult()
            : base((int)GameMsgType.MSG_S2C_MALL_BUYRESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            nBuyFromType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallBuyResult();
        }
    }
}
