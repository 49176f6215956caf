/*
 * Decodes the one-byte result of an incubation speed-up request.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nErrorCode is an ePetIncubationSpeedUpRes; 0 is success.
    /// </summary>
    public class GameMsg_S2C_PetIncubationSpeedUpRes : GameMsgBase
    {
        public byte m_nErrorCode = 0;

        public GameMsg_S2C_PetIncubationSpeedUpRes()
            : base((int)GameMsgType.MSG_S2C_PetIncubationSpeedUpRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body holds only this byte; a longer body leaves bytes unread, which NetworkMgr
            // logs but still delivers.
            m_nErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetIncubationSpeedUpRes();
        }
    }
}
