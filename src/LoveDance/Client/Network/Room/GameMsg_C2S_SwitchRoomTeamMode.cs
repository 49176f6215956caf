/*
 * Builds the request to switch the room's team mode. It writes two bytes in order, mode then team
 * type, and both default to 0 when left unset.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_SwitchRoomTeamMode : GameMsgBase
    {
        public byte m_TeamMode = 0;
        public byte m_TeamType = 0;

        public GameMsg_C2S_SwitchRoomTeamMode()
            : base((int)GameMsgType.MSG_C2S_SwitchRoomTeamMode)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TeamMode);
            DataOut.PutByte(m_TeamType);

            return true;
        }
    }
}
