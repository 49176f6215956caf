namespace LoveDance.Client.Logic.Share
{
    /// <summary>
    /// Hands a captured photo to the platform's sharing SDK. The SDK answers a finished share
    /// through the platform noticer with the uiFlag text ("flag&amp;ExData"), which reaches
    /// MainLogic.ShareSuc.
    /// </summary>
    public static class PShareLogic
    {
        /// <summary>
        /// platform is the target's prefix (plat://).
        /// </summary>
        public static void Share2MicroBlog(string filePath, string content, string platform, string uiFlag)
        {
            PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_SHARING, "share2MicroBlog",
                filePath, content, platform, uiFlag);
        }

        public static void Share2WeChat(string filePath)
        {
            PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_SHARING, "share2WeChat", filePath);
        }
    }
}
