/// <summary>
/// Asks the running Android activity about an extra download package and can start its download.
/// Each method reads the static currentActivity field of the UnityPlayer class into a temporary
/// AndroidJavaObject, calls one instance method on it through PAndroidInterface, and releases the
/// reference before returning, so no Java reference outlives a call. Results come straight from the
/// Java side: a size string, or a flag from isBasePackage.
/// </summary>
public class PAutoUpdateLogic
{
	public static string GetExtraPackageSize()
	{
		string size = string.Empty;
		UnityEngine.AndroidJavaObject jClazzObject = null;
		using (jClazzObject = PAndroidInterface.GetStaticField<UnityEngine.AndroidJavaObject>(
				PClazzNames.ANDROID_CURRENT_ACTIVITY, "currentActivity"))
		{
			size = PAndroidInterface.CallMethod<string>(
						jClazzObject,
						"getExtraPackageSize");
		}
		
		jClazzObject.Dispose();
		jClazzObject = null;
		
		return size;
	}
	
	public static bool IsBasicPackage()
	{
		bool isBasic = false;
		UnityEngine.AndroidJavaObject jClazzObject = null;
		using (jClazzObject = PAndroidInterface.GetStaticField<UnityEngine.AndroidJavaObject>(
				PClazzNames.ANDROID_CURRENT_ACTIVITY, "currentActivity"))
		{
			isBasic = PAndroidInterface.CallMethod<bool>(
						jClazzObject,
						"isBasePackage");
		}
		
		jClazzObject.Dispose();
		jClazzObject = null;
		
		return isBasic;
	}
	
	public static void DownloadPackage()
	{
		UnityEngine.AndroidJavaObject jClazzObject = null;
		using (jClazzObject = PAndroidInterface.GetStaticField<UnityEngine.AndroidJavaObject>(
				PClazzNames.ANDROID_CURRENT_ACTIVITY, "currentActivity"))
		{
			PAndroidInterface.CallMethod(
						jClazzObject,
						"showDownloadExtraPackage");
		}
		
		jClazzObject.Dispose();
		jClazzObject = null;
	}
}
