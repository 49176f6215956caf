namespace LoveDance.Client.Network.Vehicle
{
    /// <summary>
    /// Gets off the vehicle; its owner puts it away.
    /// </summary>
    public class GameMsg_C2S_RequestCancelVehicle : GameMsgBase
    {
        public ushort m_nSceneID = 0;

        public GameMsg_C2S_RequestCancelVehicle()
            : base((int)GameMsgType.MSG_C2S_RequestCancelVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSceneID);

            return true;
        }
    }
}
