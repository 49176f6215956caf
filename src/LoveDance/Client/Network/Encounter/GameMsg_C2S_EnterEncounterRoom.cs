/*
 * Asks to enter the encounter room. Only the message type is sent, with no fields.
 */
namespace LoveDance.Client.Network.Encounter
{
    public class GameMsg_C2S_EnterEncounterRoom : GameMsgBase
    {
        public GameMsg_C2S_EnterEncounterRoom()
            : base((int)GameMsgType.MSG_C2S_EnterEncounterRoom)
        {
        }
    }
}
