namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// Asks for every activity (GameMsg_S2C_GetAllActivitiesInfoSuc); no body.
    /// </summary>
    public class GameMsg_C2S_GetAllActivitiesInfo : GameMsgBase
    {
        public GameMsg_C2S_GetAllActivitiesInfo()
            : base((int)GameMsgType.MSG_C2S_GetAllActivitiesInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
