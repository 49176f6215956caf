/*
 * Decodes the server's acceptance of the live room close by reading only the countdown as an
 * unsigned 32-bit value. Zero is what the field holds before doDecode runs.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The live room closes in m_nCountDownTime seconds.
    /// </summary>
    public class GameMsg_S2C_CloseLiveRoomSuc : GameMsgBase
    {
        public uint m_nCountDownTime = 0;

        public GameMsg_S2C_CloseLiveRoomSuc()
            : base((int)GameMsgType.MSG_S2C_CloseLiveRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCountDownTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CloseLiveRoomSuc();
        }
    }
}
