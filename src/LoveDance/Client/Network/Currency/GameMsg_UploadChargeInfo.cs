/*
 * Sends recharge info to the server. doEncode writes nothing itself and leaves the whole layout to
 * UploadRechargeInfo.doEncode.
 */
namespace LoveDance.Client.Network.Currency
{
    public class GameMsg_UploadChargeInfo : GameMsgBase
    {
        public UploadRechargeInfo m_UploadRechargeInfo = new UploadRechargeInfo();

        public GameMsg_UploadChargeInfo()
            : base((int)GameMsgType.MSG_UploadChargeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_UploadRechargeInfo.doEncode(DataOut);

            return true;
        }
    }
}
