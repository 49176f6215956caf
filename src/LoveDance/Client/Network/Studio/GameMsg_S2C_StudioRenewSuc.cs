using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// The studio was renewed; m_Time is the seconds it has left.
    /// </summary>
    public class GameMsg_S2C_StudioRenewSuc : GameMsgBase
    {
        public uint m_Time = 0;

        public GameMsg_S2C_StudioRenewSuc()
            : base((int)GameMsgType.MSG_S2C_StudioRenewSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Time = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioRenewSuc();
        }
    }
}
