/*
 * Decodes the notice that the studio was closed: doDecode reads one byte into m_CloseType and
 * always returns true, and CreateMsg returns a fresh instance with the field at 0.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// The studio was closed, why is m_CloseType (StudioCloseType).
    /// </summary>
    public class GameMsg_S2C_StudioClosedNotification : GameMsgBase
    {
        public byte m_CloseType = 0;

        public GameMsg_S2C_StudioClosedNotification()
            : base((int)GameMsgType.MSG_S2C_StudioCloseNotification)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CloseType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioClosedNotification();
        }
    }
}
