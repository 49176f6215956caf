/*
 * Reports a finished guide step by sending mGuideType as a single uint. The message has no other
 * payload.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    public class GameMsg_C2S_RequestGuideFinish : GameMsgBase
    {
        public uint mGuideType = 0;

        public GameMsg_C2S_RequestGuideFinish()
            : base((int)GameMsgType.MSG_C2S_RequestGuideFinish)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mGuideType);

            return true;
        }
    }
}
