/*
 * Stands for MSG_S2C_GetReChargeAwardSuc, a success reply with no payload; decoding consumes
 * nothing.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Notice with an empty body.
    /// </summary>
    public class GameMsg_S2C_GetReChargeAwardSuc : GameMsgBase
    {
        /// <summary>
        /// The id comes from casting the GameMsgType value to int.
        /// </summary>
        public GameMsg_S2C_GetReChargeAwardSuc()
            : base((int)GameMsgType.MSG_S2C_GetReChargeAwardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing to parse, so success is unconditional.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetReChargeAwardSuc();
        }
    }
}
