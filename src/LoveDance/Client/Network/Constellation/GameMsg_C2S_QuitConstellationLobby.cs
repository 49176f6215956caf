/*
 * Client request to quit the constellation lobby. It has no fields and doesn't override doEncode.
 */
namespace LoveDance.Client.Network.Constellation
{
    public class GameMsg_C2S_QuitConstellationLobby : GameMsgBase
    {
        public GameMsg_C2S_QuitConstellationLobby()
            : base((int)GameMsgType.MSG_C2S_QuitConstellationLobby)
        {
        }
    }
}
