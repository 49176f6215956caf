/*
 * Client request for VIP crystal purchase info. It has no fields, and doEncode returns true
 * without writing anything.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetVipBuyCrystalInfo : GameMsgBase
    {
        public GameMsg_C2S_GetVipBuyCrystalInfo()
            : base((int)GameMsgType.MSG_C2S_GetVipBuyCrystalInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
