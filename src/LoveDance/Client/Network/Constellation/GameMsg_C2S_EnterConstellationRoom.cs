/*
 * Client request to enter the constellation room. It has no fields and doesn't override doEncode.
 */
namespace LoveDance.Client.Network.Constellation
{
    public class GameMsg_C2S_EnterConstellationRoom : GameMsgBase
    {
        public GameMsg_C2S_EnterConstellationRoom()
            : base((int)GameMsgType.MSG_C2S_EnterConstellationRoom)
        {
        }
    }
}
