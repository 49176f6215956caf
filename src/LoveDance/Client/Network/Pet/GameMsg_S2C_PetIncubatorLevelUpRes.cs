/*
 * Decodes the one-byte result of an incubator level-up request.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nErrorCode is an ePetIncubatorLevelUpRes; 0 is success.
    /// </summary>
    public class GameMsg_S2C_PetIncubatorLevelUpRes : GameMsgBase
    {
        public byte m_nErrorCode = 0;

        public GameMsg_S2C_PetIncubatorLevelUpRes()
            : base((int)GameMsgType.MSG_S2C_PetIncubatorLevelUpRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing else is read, so a frame with more than one body byte leaves the rest
            // unread.
            m_nErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetIncubatorLevelUpRes();
        }
    }
}
