/*
 * Decodes the failure reply to refusing an application; the body is one string.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RefuseApplicaionFail : GameMsgBase
    {
        /// <summary>
        /// Stays empty until decoded, so a handler reading it before doDecode gets an empty key.
        /// </summary>
        public string m_strError = string.Empty;    // tips key

        public GameMsg_S2C_RefuseApplicaionFail()
            : base((int)GameMsgType.MSG_S2C_RefuseApplicaionFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // GetPerfixString reads the whole body.
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefuseApplicaionFail();
        }
    }
}
