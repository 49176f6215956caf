using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// nResult 0 is success; strReturn is the key of the tips text shown either way.
    /// </summary>
    public class GameMsg_S2C_MallDesireResult : GameMsgBase
    {
        public byte nResult = 0;
        public string strReturn = string.Empty;

        public GameMsg_S2C_MallDesireResult()
            : base((int)GameMsgType.MSG_S2C_MALL_DESIRERESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallDesireResult();
        }
    }
}
