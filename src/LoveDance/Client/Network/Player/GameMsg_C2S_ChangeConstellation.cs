/*
 * Client request that sends a year, a month and a day as three length-prefixed strings, in that
 * order.
 */
namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The birthday the constellation follows from.
    /// </summary>
    public class GameMsg_C2S_ChangeConstellation : GameMsgBase
    {
        public string m_szYear = string.Empty;
        public string m_szMonth = string.Empty;
        public string m_szDay = string.Empty;

        public GameMsg_C2S_ChangeConstellation()
            : base((int)GameMsgType.MSG_C2S_ChangeConstellation)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The values are sent as text exactly as set; doEncode parses and checks none of them.
            DataOut.PutPerfixString(m_szYear);
            DataOut.PutPerfixString(m_szMonth);
            DataOut.PutPerfixString(m_szDay);

            return true;
        }
    }
}
