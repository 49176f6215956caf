// Stand-in of the device's activity (UnityPlayer.currentActivity): its camera and its date picker, which
// answer the client as the platform does (PlatformSdk.Answer, "key|data" to PT_ThirdNoticer). The camera
// (captureTexture) writes the photo into the path it is given, the bytes of the file that the setting
// ENGINE_PHOTO names or else a blank picture, and answers CaptureTextureResult with the path. The date
// picker (showBirthdaySet) answers the date of the setting ENGINE_BIRTHDAY (yyyy-mm-dd) as day, month and
// year; without the setting nothing is picked.
using System;
using System.IO;

public static class DeviceActivity
{
    /// <summary>
    /// A blank picture: a PNG of one white pixel.
    /// </summary>
    static readonly byte[] s_BlankPhoto = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    internal static object Call(string method, object[] args)
    {
        if (method == "captureTexture" && args.Length == 3)
        {
            string path = (string)args[2];
            string photo = Environment.GetEnvironmentVariable("ENGINE_PHOTO");
            File.WriteAllBytes(path, string.IsNullOrEmpty(photo) ? s_BlankPhoto : File.ReadAllBytes(photo));
            PlatformSdk.Answer("CaptureTextureResult", path);
        }
        else if (method == "showBirthdaySet")
        {
            string[] date = (Environment.GetEnvironmentVariable("ENGINE_BIRTHDAY") ?? string.Empty).Split('-');
            if (date.Length == 3)
            {
                PlatformSdk.Answer("GetAndroidMsgDay", date[2]);
                PlatformSdk.Answer("GetAndroidMsgMonth", date[1]);
                PlatformSdk.Answer("GetAndroidMsgYear", date[0]);
            }
        }
        return null;
    }
}
