/*
 * Client request that turns voting on or off by sending m_OpenVote as a single bool. false is sent
 * unless the caller sets it.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_OpenVote : GameMsgBase
    {
        public bool m_OpenVote = false;

        public GameMsg_C2S_OpenVote()
            : base((int)GameMsgType.MSG_C2S_OpenVote)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_OpenVote);

            return true;
        }
    }
}
