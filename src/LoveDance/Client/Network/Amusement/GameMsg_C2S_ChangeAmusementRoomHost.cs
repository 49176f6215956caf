/*
 * Asks to hand the amusement room's host role to another role. The only payload is the new host's
 * uint ID.
 */
namespace LoveDance.Client.Network.Amusement
{
    public class GameMsg_C2S_ChangeAmusementRoomHost : GameMsgBase
    {
        public uint m_NewHostID = 0;

        public GameMsg_C2S_ChangeAmusementRoomHost()
            : base((int)GameMsgType.MSG_C2S_ChangeAmusementRoomHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_NewHostID);

            return true;
        }
    }
}
