namespace LoveDance.Client.Common
{
    /// <summary>
    /// Share targets: Qzone 0, SinaWeibo 1, WeChat 2.
    /// </summary>
    public enum SharePlatform
    {
        Qzone,
        SinaWeibo,
        WeChat
    }
}
