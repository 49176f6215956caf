using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The room m_nRoomID has a password; the client asks for it.
    /// </summary>
    public class GameMsg_S2C_RoomRequriePwd : GameMsgBase
    {
        public uint m_nRoomID = 0;

        public GameMsg_S2C_RoomRequriePwd()
            : base((int)GameMsgType.MSG_S2C_RoomRequriePwd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomRequriePwd();
        }
    }
}
