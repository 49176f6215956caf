/// <summary>
/// Java class names passed to PAndroidInterface; ANDROID_CURRENT_ACTIVITY names the UnityPlayer
/// class, whose static currentActivity field yields the activity.
/// </summary>
public class PClazzNames
{
	public const string ANDROID_CURRENT_ACTIVITY = "com.unity3d.player.UnityPlayer";
	public const string ANDROID_SDK_MANAGER = "com.ixlefen.common.inface.SDKManager";
	public const string ANDROID_OS_ENVIRONMENT = "android.os.Environment";
	public const string ANDROID_AUTO_UPDATE = "com.ixlefen.autoupdate.AutoUpdate";
	public const string ANDROID_SHARING = "com.ixlefen.share.IxlefenShareWeiBoInterface";
	public const string ANDROID_GOTYEA = "ixlefengotyea.Ixlefengotyea";
}
