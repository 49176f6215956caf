using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.GameSetting
{
    /// <summary>
    /// Reports the player's UC VIP level and asks which of its rewards are taken.
    /// </summary>
    public class GameMsg_C2S_GetUCVIPStatue : GameMsgBase
    {
        public int level = 0;

        public GameMsg_C2S_GetUCVIPStatue()
            : base((int)GameMsgType.MSG_C2S_GetUCVIPStatue)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(level);

            return true;
        }
    }
}
