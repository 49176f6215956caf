using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// m_ErrorType is the result code; m_strError is the key of the tips text.
    /// </summary>
    public class GameMsg_S2C_EnterStageFail : GameMsgBase
    {
        public ushort m_ErrorType = 0;
        public string m_strError = string.Empty;

        public GameMsg_S2C_EnterStageFail()
            : base((int)GameMsgType.MSG_S2C_EnterStageFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetUShort();
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStageFail();
        }
    }
}
