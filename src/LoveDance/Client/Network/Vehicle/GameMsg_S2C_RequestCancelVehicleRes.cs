/*
 * Decodes the result of cancelling a vehicle as one byte read into m_nErrorType. Before doDecode
 * runs the field holds 0, the same value as success.
 */
namespace LoveDance.Client.Network.Vehicle
{
    /// <summary>
    /// m_nErrorType 0 is success.
    /// </summary>
    public class GameMsg_S2C_RequestCancelVehicleRes : GameMsgBase
    {
        public byte m_nErrorType = 0;

        public GameMsg_S2C_RequestCancelVehicleRes()
            : base((int)GameMsgType.MSG_S2C_RequestCancelVehicleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCancelVehicleRes();
        }
    }
}
