namespace LoveDance.Client.Network.Social
{
    /// <summary>
    /// The player shared to a social network; empty body.
    /// </summary>
    public class GameMsg_C2S_SocialShare : GameMsgBase
    {
        public GameMsg_C2S_SocialShare()
            : base((int)GameMsgType.MSG_C2S_SocialShare)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
