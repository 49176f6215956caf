/*
 * Routes game requests to the Android platform SDK and registers the callbacks that answer them.
 * Event-style requests pass an enum code as an int to SDKManager.SendUnityMessage; named calls
 * pack the method name and string arguments into one array for SDKManager.invoke; a few calls go
 * to the current activity or android.os.Environment instead. Callbacks are handed to
 * PT_ThirdNoticer keyed by their method name, and where a method both registers and calls Java,
 * registration comes first.
 */
using System;
using UnityEngine;

public class PCommonLogic
{
	/// <summary>
	/// Always yields PID.VTCINDONESIA; the PID.Internal value is replaced before the return.
	/// </summary>
	public static PID PlatformID
	{
		get
		{
			PID ret = PID.Internal;
			ret = PID.VTCINDONESIA;
			return ret;
		}
	}
	
	/// <summary>
	/// Registering first means the callback is already keyed under its method name when the Login
	/// event goes out.
	/// </summary>
	public static void SendLoginMessage(PCallback<string> cb)
	{
		RegisterMessageCallback(cb);
		Debug.LogError(cb.Method.Name);
		SendPlatformMessage(PEventMessage.Login);
	}
	
	public static void SendPaymentMessage()
	{
		SendPlatformMessage(PEventMessage.Payment);
	}
	
	public static void SendUserCenterMessage()
	{
		SendPlatformMessage(PEventMessage.UserCenter);
	}

	/// <summary>
	/// The Java result lands in noThirdExit, and cb runs only when hasThirdExit returns false; a
	/// true result or a null cb does nothing here.
	/// </summary>
	public static void SendLoginOutMessage(PCallback cb)
	{
		bool noThirdExit = false;
		noThirdExit = PAndroidInterface.CallStaticMethod<bool>(PClazzNames.ANDROID_SDK_MANAGER,
	                                   							"hasThirdExit");
		if(!noThirdExit)
		{
			//所有！！！！！！没有实现退出弹框的渠道都走这里
			if (cb != null)
			{
				cb();
			}
		}
	}
	
	public static void SendBindAccountMessage()
	{
		SendPlatformMessage(PEventMessage.BindAccount);
	}
	
	public static void SendSwitchAccountMessage()
	{
		SendPlatformMessage(PEventMessage.SwitchAccount);
	}
	
	public static void SendInviteFriendMessage()
	{
		SendPlatformMessage(PEventMessage.InviteFriend);
	}
	
	public static void SendEnterWorldMessage()
	{
		SendPlatformMessage(PEventMessage.EnterWorld);
	}
	
	public static void SendExitWorldMessage()
	{
		SendPlatformMessage(PEventMessage.ExitWorld);
	}
	
	public static void SendContactUsMessage()
	{
		SendPlatformMessage(PEventMessage.ContactUs);
	}
	
	public static void SendMatchMessage()
	{
		SendPlatformMessage(PEventMessage.Match);
	}
	
	public static void SendAnnouncementMessage()
	{
		SendPlatformMessage(PEventMessage.Announcement);
	}
	
	public static void SendIntegralWallMessage()
	{
		SendPlatformMessage(PEventMessage.IntegralWall);
	}
	
	public static void SendAntiAddictionMessage()
	{
		SendPlatformMessage(PEventMessage.AntiAddiction);
	}
	
	public static void SendVIPMessage()
	{
		SendPlatformMessage(PEventMessage.VIP);
	}
	
	public static void SendUploadPhotoMessage()
	{
		SendPlatformMessage(PEventMessage.UploadPhotoNotice);
	}
	
	/// <summary>
	/// Sends the JSON from PUserInfo.ToString to the SDK's setUserInfo; a null userInfo or empty
	/// JSON only logs an error and sends nothing.
	/// </summary>
	public static void SendUserInfoMessage(PUserInfo userInfo)
	{
		if(userInfo == null)
		{
			Debug.LogError("Platform SetUserInfo error, PUserInfo can not be null.");
			return;
		}
		string jsonString = userInfo.ToString();
		if(!string.IsNullOrEmpty(jsonString))
		{
			CallPlatformMethod("setUserInfo", jsonString);
		}
		else
		{
			Debug.LogError("Platform SetUserInfo error, Param can not be null.");
		}
	}

	/// <summary>
	/// nWhat is cast to its int value, so the numeric PEventMessage values are what the Java side
	/// receives.
	/// </summary>
	public static void SendPlatformMessage(PEventMessage nWhat)
	{
		PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_SDK_MANAGER, 
		                                   "SendUnityMessage", (int)nWhat);
	}
	
	/// <summary>
	/// Builds {methodName, args...} and wraps it in an object array so the whole string array
	/// travels as a single Java argument; passing allArgs alone would let params spread it into
	/// separate arguments. For example, CallPlatformMethod("clipboardText", "abc") gives count 2
	/// and sends {"clipboardText", "abc"}; a null args gives count 1 and sends only the name.
	/// </summary>
	public static void CallPlatformMethod(string methodName, params string[] args)
	{
		int count = 1;
		if(args != null)
		{
			count += args.Length;
		}
		string[] allArgs = new string[count];
		allArgs[0] = methodName;
		for(int i = 0; i < count - 1; i++)
		{
			allArgs[i+1] = args[i];
		}
		PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_SDK_MANAGER, "invoke", new object[] { allArgs });
	}
	
	public static string CallPlatformMethodString(string methodName, params string[] args)
	{
		string ret = string.Empty;
		int count = 1;
		if(args != null)
		{
			count += args.Length;
		}
		string[] allArgs = new string[count];
		allArgs[0] = methodName;
		for(int i = 0; i < count - 1; i++)
		{
			allArgs[i+1] = args[i];
		}

		return ret;
	}
	
	/// <summary>
	/// Calls Environment.getExternalStorageDirectory for a Java File, then its toString for the
	/// path string; the File reference is released afterwards.
	/// </summary>
	public static string GetAndroidSDCardDir()
	{
		string sdcardDir = null;
		UnityEngine.AndroidJavaObject jclazzObject = null;
		using(jclazzObject = PAndroidInterface.CallStaticMethod<UnityEngine.AndroidJavaObject>(PClazzNames.ANDROID_OS_ENVIRONMENT, 
		                       															"getExternalStorageDirectory"))
		{
			sdcardDir = PAndroidInterface.CallMethod<string>(jclazzObject, "toString");
		}
   		
		jclazzObject.Dispose();
		jclazzObject = null;
		return sdcardDir;
	}
	
	/// <summary>
	/// The initial "mnt/sdcard" value is always replaced by the result of getSDPath.
	/// </summary>
	public static string GetStorageDir()
	{
		string sdPath = "mnt/sdcard";
		sdPath = PAndroidInterface.CallStaticMethod<string>(PClazzNames.ANDROID_AUTO_UPDATE, "getSDPath");
		return sdPath;
	}
	
	public static void ShowToast(string tips)
	{
		UnityEngine.AndroidJavaObject jClazzObject = null;
		using (jClazzObject = PAndroidInterface.GetStaticField<UnityEngine.AndroidJavaObject>(
				PClazzNames.ANDROID_CURRENT_ACTIVITY, "currentActivity"))
		{
			PAndroidInterface.CallMethod(
						jClazzObject,
						"showToast", tips);
		}
		
		jClazzObject.Dispose();
		jClazzObject = null;
	}
	
	/// <summary>
	/// Sets the text both on the Android side through clipboardText and in NGUI's clipboard.
	/// </summary>
	public static void CopyContentToClipboard(string content)
	{
		CallPlatformMethod("clipboardText", content);
		NGUITools.clipboard = content;
	}
	
	/// <summary>
	/// The day, month and year callbacks are each registered under their own method names before
	/// the activity's showBirthdaySet is called.
	/// </summary>
	public static void ShowBirtydaySet(PCallback<string> cbCreateAndroidMsgDay, 
	                                     PCallback<string> cbCreateAndroidMsgMonth, 
	                                     PCallback<string> cbCreateAndroidMsgYear)
	{
		RegisterMessageCallback(cbCreateAndroidMsgDay);
		RegisterMessageCallback(cbCreateAndroidMsgMonth);
		RegisterMessageCallback(cbCreateAndroidMsgYear);
		using (var jClazz = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var jObj = jClazz.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity"))
			{
				jObj.Call("showBirthdaySet");
			}
		}
	}
	
	/// <summary>
	/// Calls the same showBirthdaySet as ShowBirtydaySet; the two differ only in which callbacks
	/// they register.
	/// </summary>
	public static void ChangeBirthdaySet(PCallback<string> cbAndroidMsgDay, 
	                                     PCallback<string> cbAndroidMsgMonth, 
	                                     PCallback<string> cbAndroidMsgYear)
	{
		RegisterMessageCallback(cbAndroidMsgDay);
		RegisterMessageCallback(cbAndroidMsgMonth);
		RegisterMessageCallback(cbAndroidMsgYear);
		using (var jClazz = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var jObj = jClazz.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity"))
			{
				jObj.Call("showBirthdaySet");
			}
		}
	}
	
	/// <summary>
	/// roleId goes to Java as a decimal string while type stays a byte; the result callback is
	/// registered before captureTexture is called.
	/// </summary>
	public static void CaptureTexture(PCallback<string> cbCaptureTextureResult, 
	                                  byte type, uint roleId, string path)
	{
		RegisterMessageCallback(cbCaptureTextureResult);
		using (var jClazz = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var jObj = jClazz.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity"))
			{
				jObj.Call("captureTexture", type, roleId.ToString(), path);
			}
		}
	}

	/// <summary>
	/// Only registers the callback; no Java call is made here.
	/// </summary>
	public static void OnPackageDownloaded(PCallback<string> cbOnPackageDownloaded)
	{
		RegisterMessageCallback(cbOnPackageDownloaded);
	}

    //点击客服
	public static void GetFeedbackData(PCallback<string> cbGetFeedbackData)
	{
		RegisterMessageCallback(cbGetFeedbackData);
	}

    //退出账号
	public static void OnMessageLogout(PCallback<string> cbOnMessageLogout)
	{
		RegisterMessageCallback(cbOnMessageLogout);
	}

	/// <summary>
	/// The key is cb.Method.Name, so renaming a handler method changes the key it is registered
	/// under; a null cb is ignored.
	/// </summary>
	public static void RegisterMessageCallback(PCallback<string> cb)
	{
		if(cb != null)
		{
			string messageKey = cb.Method.Name;
            Debug.Log("messageKey:888 "+ messageKey);
			PT_ThirdNoticer.RegisterMessageCallback(messageKey, cb);
		}
	}
	
	public static void RemoveAllMessageCallback()
	{
		PT_ThirdNoticer.RemoveAllMessageCallback();
	}
}
