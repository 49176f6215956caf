/*
 * Decodes one bool into m_OpenVote. The field is false until doDecode runs, and CreateMsg gives
 * back such an empty instance.
 */
namespace LoveDance.Client.Network.Room
{
    public class GameMsg_S2C_OpenVoteSuc : GameMsgBase
    {
        public bool m_OpenVote = false;

        public GameMsg_S2C_OpenVoteSuc()
            : base((int)GameMsgType.MSG_S2C_OpenVoteSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_OpenVote = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OpenVoteSuc();
        }
    }
}
