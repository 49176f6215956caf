/*
 * Decodes a couple intimacy update. The payload is one int, read into m_NewIntimacy, and doDecode
 * always accepts it.
 */
namespace LoveDance.Client.Network.Couple
{
    public class GameMsg_S2C_UpdateCoupleIntimacy : GameMsgBase
    {
        public int m_NewIntimacy = 0;

        public GameMsg_S2C_UpdateCoupleIntimacy()
            : base((int)GameMsgType.MSG_S2C_UpdateCoupleIntimacy)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewIntimacy = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleIntimacy();
        }
    }
}
