/*
 * Nothing needs setting before sending: there are no fields, and doEncode returns true after
 * writing nothing.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Request with an empty body.
    /// </summary>
    public class GameMsg_C2S_GetCDKeyInfo : GameMsgBase
    {
        public GameMsg_C2S_GetCDKeyInfo()
            : base((int)GameMsgType.MSG_C2S_GetCDKeyInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
