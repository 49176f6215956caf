/*
 * Decodes a carpool invite from the server: vehicle ID and inviter ID as uints, the inviter's name
 * via GetPerfixString, then the scene ID as a ushort.
 */
namespace LoveDance.Client.Network.Vehicle
{
    /// <summary>
    /// m_nInviterID invites the role onto vehicle m_nVehicleID in scene m_nSceneID.
    /// </summary>
    public class GameMsg_S2C_ReceiveCarpoolVehicle : GameMsgBase
    {
        public uint m_nVehicleID = 0;
        public uint m_nInviterID = 0;
        public string m_strInviterName = string.Empty;
        public ushort m_nSceneID = 0;

        public GameMsg_S2C_ReceiveCarpoolVehicle()
            : base((int)GameMsgType.MSG_S2C_ReceiveCarpoolVehicle)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The vehicle ID comes before the inviter ID here, while
            // GameMsg_C2S_ReplyCarpoolVehicle writes the inviter first, so values must be copied
            // by name, not by position.
            m_nVehicleID = DataIn.GetUInt();
            m_nInviterID = DataIn.GetUInt();
            m_strInviterName = DataIn.GetPerfixString();
            m_nSceneID = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveCarpoolVehicle();
        }
    }
}
