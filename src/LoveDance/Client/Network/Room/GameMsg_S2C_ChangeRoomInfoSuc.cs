/*
 * Decodes the room's new name, password and has-password flag, in that order: two strings via
 * GetPerfixString, then a bool. The flag arrives separately from the password string, so m_bHasPwd
 * is its own value and is not derived from whether the password is empty.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The room's new name and password.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomInfoSuc : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public bool m_bHasPwd = false;

        public GameMsg_S2C_ChangeRoomInfoSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeRoomInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomInfoSuc();
        }
    }
}
