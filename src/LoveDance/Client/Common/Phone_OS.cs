/*
 * Phone OS kinds: None 0, Android 1, Ios 2.
 */
namespace LoveDance.Client.Common
{
    public enum Phone_OS
    {
        None,

        Android,

        Ios
    }
}
