namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_LBSGetInfoType 1 asks for a first load, 2 for more.
    /// </summary>
    public class GameMsg_C2S_GetNearbyPlayers : GameMsgBase
    {
        public byte m_LBSGetInfoType = 0;

        public GameMsg_C2S_GetNearbyPlayers()
            : base((int)GameMsgType.MSG_C2S_GetNearbyPlayers)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_LBSGetInfoType);

            return true;
        }
    }
}
