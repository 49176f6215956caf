namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Opens the reward packet of the star level reached.
    /// </summary>
    public class GameMsg_C2S_DanceGroupActivityStarOpenPacket : GameMsgBase
    {
        public ushort m_nStarLevel = 0;

        public GameMsg_C2S_DanceGroupActivityStarOpenPacket()
            : base((int)GameMsgType.MSG_C2S_DanceGroupActivityStarOpenPacket)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nStarLevel);

            return true;
        }
    }
}
