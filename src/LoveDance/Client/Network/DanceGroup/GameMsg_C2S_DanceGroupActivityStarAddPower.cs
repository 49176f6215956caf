namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nType is the way the role adds power to the group's activity star.
    /// </summary>
    public class GameMsg_C2S_DanceGroupActivityStarAddPower : GameMsgBase
    {
        public ushort m_nType = 0;

        public GameMsg_C2S_DanceGroupActivityStarAddPower()
            : base((int)GameMsgType.MSG_C2S_DanceGroupActivityStarAddPower)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nType);

            return true;
        }
    }
}
