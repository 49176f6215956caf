/*
 * Signals that updating the audience succeeded; with no doDecode override, decoding falls to
 * GameMsgBase.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_UpdateAudienceSuc : GameMsgBase
    {
        public GameMsg_S2C_UpdateAudienceSuc()
            : base((int)GameMsgType.MSG_S2C_UpdateAudienceSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateAudienceSuc();
        }
    }
}
