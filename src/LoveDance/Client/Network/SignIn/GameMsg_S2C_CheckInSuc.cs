using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SignIn
{
    /// <summary>
    /// The day just signed.
    /// </summary>
    public class GameMsg_S2C_CheckInSuc : GameMsgBase
    {
        public uint m_nDayId = 0;

        public GameMsg_S2C_CheckInSuc()
            : base((int)GameMsgType.MSG_S2C_CheckInSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckInSuc();
        }
    }
}
