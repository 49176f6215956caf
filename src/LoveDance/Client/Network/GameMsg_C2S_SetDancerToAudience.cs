namespace LoveDance.Client.Network
{
    /// <summary>
    /// The host moves a dancer of the live room back to the audience.
    /// </summary>
    public class GameMsg_C2S_SetDancerToAudience : GameMsgBase
    {
        public uint mDancerRoldId = 0;

        public GameMsg_C2S_SetDancerToAudience()
            : base((int)GameMsgType.MSG_C2S_SetDancerToAudience)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(mDancerRoldId);

            return true;
        }
    }
}
