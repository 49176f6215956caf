/*
 * Decodes whether an incubation has finished.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_S2C_PetIncubationRequestRes : GameMsgBase
    {
        public bool m_isFinished = false;

        public GameMsg_S2C_PetIncubationRequestRes()
            : base((int)GameMsgType.MSG_S2C_PetIncubationRequestRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // One byte read as a bool, the counterpart of PutBool's 1 or 0.
            m_isFinished = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetIncubationRequestRes();
        }
    }
}
