namespace LoveDance.Client.Network.Charge
{
    /// <summary>
    /// Read only by ReChargeCumulationData, which is still to be written: the body is empty until its
    /// writer adds the fields it reads.
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeInfo : GameMsgBase
    {
        public GameMsg_S2C_GetLongActingRechargeInfo()
            : base((int)GameMsgType.MSG_S2C_GetLongActingRechargeInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeInfo();
        }
    }
}
