/*
 * Decodes a couple title update. The title string is read first and the new intimacy int after it,
 * so both values arrive in one message.
 */
namespace LoveDance.Client.Network.Couple
{
    public class GameMsg_S2C_UpdateCoupleTitle : GameMsgBase
    {
        public string m_NewTitle = string.Empty;
        public int m_NewIntimacy = 0;

        public GameMsg_S2C_UpdateCoupleTitle()
            : base((int)GameMsgType.MSG_S2C_UpdateCoupleTitle)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewTitle = DataIn.GetPerfixString();
            m_NewIntimacy = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleTitle();
        }
    }
}
