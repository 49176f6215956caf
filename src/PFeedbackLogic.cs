/// <summary>
/// Opens the current activity's feedback dialog with the given account and server IDs, releasing
/// the activity reference afterwards.
/// </summary>
public class PFeedbackLogic
{
	public static void ShowFeedback(string accountId, string serverId)
	{
		UnityEngine.AndroidJavaObject jClazzObject = null;
		using (jClazzObject = PAndroidInterface.GetStaticField<UnityEngine.AndroidJavaObject>(
				PClazzNames.ANDROID_CURRENT_ACTIVITY, "currentActivity"))
		{
			PAndroidInterface.CallMethod(
						jClazzObject,
						"showFeedBackDialog", accountId, serverId);
		}
		jClazzObject.Dispose();
		jClazzObject = null;
	}
}
