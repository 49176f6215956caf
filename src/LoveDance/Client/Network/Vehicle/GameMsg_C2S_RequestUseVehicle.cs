/*
 * Client request to use the vehicle item m_nVehicleItemID in scene m_nSceneID, written as a uint
 * and then a ushort, in that order.
 */
namespace LoveDance.Client.Network.Vehicle
{
    public class GameMsg_C2S_RequestUseVehicle : GameMsgBase
    {
        public uint m_nVehicleItemID = 0;
        public ushort m_nSceneID = 0;

        public GameMsg_C2S_RequestUseVehicle()
            : base((int)GameMsgType.MSG_C2S_RequestUseVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVehicleItemID);
            DataOut.PutUShort(m_nSceneID);

            return true;
        }
    }
}
