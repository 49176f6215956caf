using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// Switches the anonymity of the player's red envelopes; the body is empty.
    /// </summary>
    public class GameMsg_C2S_SetAnonymity : GameMsgBase
    {
        public GameMsg_C2S_SetAnonymity()
            : base((int)GameMsgType.MSG_C2S_SetAnonymity)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
