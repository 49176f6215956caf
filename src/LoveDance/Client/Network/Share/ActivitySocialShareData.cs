namespace LoveDance.Client.Network.Share
{
    /// <summary>
    /// What a shared photo of an activity's screen showed.
    /// </summary>
    public abstract class ActivitySocialShareData
    {
        public abstract void doEncode(NetWriteBuffer DataOut);
    }
}
