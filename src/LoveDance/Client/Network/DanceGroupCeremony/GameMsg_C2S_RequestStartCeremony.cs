/*
 * Asks to start the ceremony. It is a bare message with no fields to encode.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    public class GameMsg_C2S_RequestStartCeremony : GameMsgBase
    {
        public GameMsg_C2S_RequestStartCeremony()
            : base((int)GameMsgType.MSG_C2S_RequestStartCeremony)
        {
        }
    }
}
