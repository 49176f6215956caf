/*
 * Only the message type given to the base constructor tells the two sides which request this is,
 * because doEncode writes nothing and returns true.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Request with an empty body.
    /// </summary>
    public class GameMsg_C2S_GetBindActivationInfo : GameMsgBase
    {
        public GameMsg_C2S_GetBindActivationInfo()
            : base((int)GameMsgType.MSG_C2S_GetBindActivationInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
