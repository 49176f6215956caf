/*
 * Server notice with no doDecode override, so no fields are read here; CreateMsg only builds the
 * instance.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_AgreeDivorceSuc : GameMsgBase
    {
        public GameMsg_S2C_AgreeDivorceSuc()
            : base((int)GameMsgType.MSG_S2C_AgreeDivorceSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AgreeDivorceSuc();
        }
    }
}
