/*
 * Encodes the reply to a carpool invite as a bool, the inviter ID, the vehicle ID and the scene
 * ID, in that order.
 */
namespace LoveDance.Client.Network.Vehicle
{
    /// <summary>
    /// The answer to GameMsg_S2C_ReceiveCarpoolVehicle.
    /// </summary>
    public class GameMsg_C2S_ReplyCarpoolVehicle : GameMsgBase
    {
        public bool m_bAccept = false;
        public uint m_nInviterID = 0;
        public uint m_nVehicleID = 0;
        public ushort m_nSceneID = 0;

        public GameMsg_C2S_ReplyCarpoolVehicle()
            : base((int)GameMsgType.MSG_C2S_ReplyCarpoolVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // These fields share their types with those of GameMsg_S2C_ReceiveCarpoolVehicle,
            // without the inviter name.
            DataOut.PutBool(m_bAccept);
            DataOut.PutUInt(m_nInviterID);
            DataOut.PutUInt(m_nVehicleID);
            DataOut.PutUShort(m_nSceneID);

            return true;
        }
    }
}
