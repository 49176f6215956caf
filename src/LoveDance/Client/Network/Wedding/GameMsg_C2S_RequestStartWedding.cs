/*
 * Client request to start the wedding; it has no fields and no doEncode override.
 */
namespace LoveDance.Client.Network.Wedding
{
    public class GameMsg_C2S_RequestStartWedding : GameMsgBase
    {
        public GameMsg_C2S_RequestStartWedding()
            : base((int)GameMsgType.MSG_C2S_RequestStartWedding)
        {
        }
    }
}
