using LoveDance.Client.Network;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks for the player's dance group; m_ClickPlace (ClickPositionType) comes back in the answer.
    /// </summary>
    public class GameMsg_C2S_RequestMyDanceGroup : GameMsgBase
    {
        public int m_ClickPlace = 0;

        public GameMsg_C2S_RequestMyDanceGroup()
            : base((int)GameMsgType.MSG_C2S_RequestMyDanceGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_ClickPlace);

            return true;
        }
    }
}
