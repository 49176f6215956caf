/*
 * Decodes a couple name update. The payload is one string, read into m_NewName, and doDecode
 * always accepts it.
 */
namespace LoveDance.Client.Network.Couple
{
    public class GameMsg_S2C_UpdateCoupleName : GameMsgBase
    {
        public string m_NewName = string.Empty;

        public GameMsg_S2C_UpdateCoupleName()
            : base((int)GameMsgType.MSG_S2C_UpdateCoupleName)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleName();
        }
    }
}
