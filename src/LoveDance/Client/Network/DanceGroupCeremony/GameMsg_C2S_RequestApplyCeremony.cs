/*
 * Asks to apply for a ceremony. The message carries its type and no fields.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    public class GameMsg_C2S_RequestApplyCeremony : GameMsgBase
    {
        public GameMsg_C2S_RequestApplyCeremony()
            : base((int)GameMsgType.MSG_C2S_RequestApplyCeremony)
        {
        }
    }
}
