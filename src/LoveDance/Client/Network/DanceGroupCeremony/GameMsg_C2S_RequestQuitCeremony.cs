namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Leaves the dance group ceremony room, for the world (the default) or the lantern world.
    /// </summary>
    public class GameMsg_C2S_RequestQuitCeremony : GameMsgBase
    {
        public ECeremonyRoomQuitTo m_QuitTo = ECeremonyRoomQuitTo.QuitTo_World;

        public GameMsg_C2S_RequestQuitCeremony()
            : base((int)GameMsgType.MSG_C2S_RequestQuitCeremony)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_QuitTo);

            return true;
        }
    }
}
