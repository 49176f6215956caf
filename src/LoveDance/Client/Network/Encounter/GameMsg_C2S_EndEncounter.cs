/*
 * Ends the current encounter. It carries its message type and nothing else.
 */
namespace LoveDance.Client.Network.Encounter
{
    public class GameMsg_C2S_EndEncounter : GameMsgBase
    {
        public GameMsg_C2S_EndEncounter()
            : base((int)GameMsgType.MSG_C2S_EndEncounter)
        {
        }
    }
}
