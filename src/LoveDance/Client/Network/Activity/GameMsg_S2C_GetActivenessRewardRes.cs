/*
 * Decodes the reply to taking a reward box: a bool result, a length-prefixed error string, then a
 * ushort index, in that order.
 */
namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The answer to taking a reward box; Error is empty on success.
    /// </summary>
    public class GameMsg_S2C_GetActivenessRewardRes : GameMsgBase
    {
        public bool Result = false;
        public string Error = string.Empty;
        public ushort Index = 0;

        public GameMsg_S2C_GetActivenessRewardRes()
            : base((int)GameMsgType.MSG_S2C_GetActivenessRewardRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            Result = DataIn.GetBool();
            Error = DataIn.GetPerfixString();
            // The index is always read after the error string, whatever Result says.
            Index = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivenessRewardRes();
        }
    }
}
