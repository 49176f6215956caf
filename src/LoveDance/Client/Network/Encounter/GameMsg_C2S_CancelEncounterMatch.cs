/*
 * Cancels a pending encounter match. The message sends only its type, with no fields.
 */
namespace LoveDance.Client.Network.Encounter
{
    public class GameMsg_C2S_CancelEncounterMatch : GameMsgBase
    {
        public GameMsg_C2S_CancelEncounterMatch()
            : base((int)GameMsgType.MSG_C2S_CancelEncounterMatch)
        {
        }
    }
}
