using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// Asks for the player's lantern state, to enter the lantern world.
    /// </summary>
    public class GameMsg_C2S_RequestLanternBaseInfo : GameMsgBase
    {
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_RequestLanternBaseInfo()
            : base((int)GameMsgType.MSG_C2S_RequestLanternBaseInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);

            return true;
        }
    }
}
