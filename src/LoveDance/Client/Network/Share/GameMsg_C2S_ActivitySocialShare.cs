namespace LoveDance.Client.Network.Share
{
    /// <summary>
    /// The player shared a photo of a screen (m_nUIFlag, a ShareUIFlag) whose share activity is
    /// open, with what the photo showed (m_SocialData).
    /// </summary>
    public class GameMsg_C2S_ActivitySocialShare : GameMsgBase
    {
        public byte m_nUIFlag = 0;
        public ActivitySocialShareData m_SocialData = null;

        public GameMsg_C2S_ActivitySocialShare()
            : base((int)GameMsgType.MSG_C2S_ActivitySocialShare)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUIFlag);
            m_SocialData.doEncode(DataOut);

            return true;
        }
    }
}
