using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Mall
{
    public class GameMsg_C2S_MallGoodsInfo : GameMsgBase
    {
        public byte nGoodType = 0;

        public GameMsg_C2S_MallGoodsInfo()
            : base((int)GameMsgType.MSG_C2S_MallGoodsInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nGoodType);

            return true;
        }
    }
}
