/*
 * Asks to leave the encounter room. The message has no fields, only its type.
 */
namespace LoveDance.Client.Network.Encounter
{
    public class GameMsg_C2S_LeaveEncounterRoom : GameMsgBase
    {
        public GameMsg_C2S_LeaveEncounterRoom()
            : base((int)GameMsgType.MSG_C2S_LeaveEncounterRoom)
        {
        }
    }
}
