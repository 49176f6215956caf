/*
 * Decodes the one-byte result of a pet exchange.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nErrorCode: 0 success, else an ePetExchangeRes.
    /// </summary>
    public class GameMsg_S2C_PetExchangeRes : GameMsgBase
    {
        public byte m_nErrorCode = 0;

        public GameMsg_S2C_PetExchangeRes()
            : base((int)GameMsgType.MSG_S2C_PetExchangeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is this byte, so any code from 0 to 255 decodes; its meaning comes
            // from ePetExchangeRes.
            m_nErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetExchangeRes();
        }
    }
}
