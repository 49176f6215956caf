/*
 * Client request for activeness data with nothing in the body; doEncode adds no fields and reports
 * success.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetActivenessData : GameMsgBase
    {
        public GameMsg_C2S_GetActivenessData()
            : base((int)GameMsgType.MSG_C2S_GetActivenessData)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
