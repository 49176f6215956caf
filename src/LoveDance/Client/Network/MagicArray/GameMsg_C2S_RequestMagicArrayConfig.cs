/*
 * Encodes a request with an empty body; the message type passed to the base constructor is the
 * whole request.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.MagicArray
{
    /// <summary>
    /// Asks for the magic arrays' configuration.
    /// </summary>
    public class GameMsg_C2S_RequestMagicArrayConfig : GameMsgBase
    {
        public GameMsg_C2S_RequestMagicArrayConfig()
            : base((int)GameMsgType.MSG_C2S_RequestMagicArrayConfig)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
