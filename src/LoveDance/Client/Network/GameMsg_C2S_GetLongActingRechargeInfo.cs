/*
 * Because doEncode writes nothing and returns true, an instance can be built and sent without
 * setting any state first.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Request with an empty body.
    /// </summary>
    public class GameMsg_C2S_GetLongActingRechargeInfo : GameMsgBase
    {
        public GameMsg_C2S_GetLongActingRechargeInfo()
            : base((int)GameMsgType.MSG_C2S_GetLongActingRechargeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
