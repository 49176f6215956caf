/*
 * Client request sending the new signature text, written with PutPerfixString as the only content
 * of the body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_ChangeSignature : GameMsgBase
    {
        public string m_strChangeSignature = string.Empty;

        public GameMsg_C2S_ChangeSignature()
            : base((int)GameMsgType.MSG_C2S_ChangeSignature)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strChangeSignature);

            return true;
        }
    }
}
