using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.GameSetting
{
    /// <summary>
    /// Asks for the compensation the player may take.
    /// </summary>
    public class GameMsg_C2S_GetRecompenstate : GameMsgBase
    {
        public GameMsg_C2S_GetRecompenstate()
            : base((int)GameMsgType.MSG_C2S_GetRecompenstate)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
