/*
 * Asks to create an amusement room by sending the scene, title, name and password in that order.
 */
namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// An empty m_Password makes a room without password.
    /// </summary>
    public class GameMsg_C2S_RequestCreateAmusementRoom : GameMsgBase
    {
        public byte m_SceneID = 0;
        public byte m_TitleID = 0;
        public string m_RoomName = string.Empty;
        public string m_Password = string.Empty;

        public GameMsg_C2S_RequestCreateAmusementRoom()
            : base((int)GameMsgType.MSG_C2S_RequestCreateAmusementRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Scene and title are written as single bytes, so each must fit in 0 to 255. Name and
            // password follow as length-prefixed strings.
            DataOut.PutByte(m_SceneID);
            DataOut.PutByte(m_TitleID);
            DataOut.PutPerfixString(m_RoomName);
            DataOut.PutPerfixString(m_Password);

            return true;
        }
    }
}
