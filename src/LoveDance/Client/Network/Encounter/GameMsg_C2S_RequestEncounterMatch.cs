/*
 * Asks for an encounter match. It is a bare message with no fields to encode.
 */
namespace LoveDance.Client.Network.Encounter
{
    public class GameMsg_C2S_RequestEncounterMatch : GameMsgBase
    {
        public GameMsg_C2S_RequestEncounterMatch()
            : base((int)GameMsgType.MSG_C2S_RequestEncounterMatch)
        {
        }
    }
}
