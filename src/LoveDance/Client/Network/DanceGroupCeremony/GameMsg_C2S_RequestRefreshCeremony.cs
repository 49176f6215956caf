/*
 * Asks for a ceremony refresh. Only the message type is sent, with no fields.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    public class GameMsg_C2S_RequestRefreshCeremony : GameMsgBase
    {
        public GameMsg_C2S_RequestRefreshCeremony()
            : base((int)GameMsgType.MSG_C2S_RequestRefreshCeremony)
        {
        }
    }
}
