// Stand-in of the platform's SDK, the Java class that the client calls through AndroidJavaClass (Android.cs
// routes the calls to its class here). Its sign-in screen (PlatformSignIn) signs in whoever is typed there;
// it hands the client its answers as the SDK does, by the message OnThirdMessage ("key|data") to the object
// PT_ThirdNoticer. Its settings are res/PlatformSdk.txt (Key=Value lines): ResDownloadDir, the folder
// (under res/, or a full path) that stands for the resource download server. It is also the payment stand-in:
// a payment is answered unpaid (the console says so) unless a test's own call (PayNext) makes the next one paid.
// Its sharing class (share2MicroBlog) shares a photo whose file is there and answers the share done.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class PlatformSdk
{
    public const string ClassName = "com.ixlefen.common.inface.SDKManager";
    public const string ShareClassName = "com.ixlefen.share.IxlefenShareWeiBoInterface";

    /// <summary>
    /// The client's PEventMessage values that the SDK answers.
    /// </summary>
    const int EventLogin = 1;
    const int EventPayment = 2;
    const int EventSwitchAccount = 5;

    /// <summary>
    /// The key under which the client waits for the sign-in's result.
    /// </summary>
    const string LoginCallback = "OnMessageVTCINDONESIA";
    const string LogoutCallback = "OnMessageLogout";

    static string s_User;
    static string s_Payment = string.Empty;
    static System.Action<string> s_Billing;

    /// <summary>
    /// The user signed in, null before a sign-in and after a switch of account.
    /// </summary>
    public static string User
    {
        get { return s_User; }
    }

    internal static object Call(string method, object[] args)
    {
        switch (method)
        {
            case "SendUnityMessage":
                int what = args.Length > 0 && args[0] is int ? (int)args[0] : 0;
                if (what == EventLogin)
                {
                    PlatformSignIn.Open();
                }
                else if (what == EventPayment)
                {
                    Pay();
                }
                else if (what == EventSwitchAccount)
                {
                    s_User = null;
                    Answer(LogoutCallback, string.Empty);
                }
                return null;
            case "invoke":
                string[] invoked = args.Length > 0 ? args[0] as string[] : null;
                if (invoked != null && invoked.Length > 1 && invoked[0] == "setPaymentString")
                {
                    s_Payment = invoked[1];
                }
                return null;
            case "hasThirdExit":
                return false;
            case "getResDownloadUrl":
                return ResDownloadUrl();
            case "getNetworkType":
                return "1";
            case "share2MicroBlog":
                Share(args);
                return null;
        }
        return null;
    }

    /// <summary>
    /// Signs the user in and hands the client "user id&amp;@&amp;user name&amp;@&amp;session&amp;@&amp;phone":
    /// the name stands for the id, the session is the SDK's token of it.
    /// </summary>
    internal static void SignIn(string user)
    {
        s_User = user;
        Answer(LoginCallback, user + "&@&" + user + "&@&session-" + user + "&@&" + string.Empty);
    }

    /// <summary>
    /// Makes the next payment paid: billing is told the payment string the game set (whose payment it is),
    /// as the platform's billing tells the game server. Only a test calls it.
    /// </summary>
    public static void PayNext(System.Action<string> billing)
    {
        s_Billing = billing;
    }

    static void Pay()
    {
        System.Action<string> billing = s_Billing;
        s_Billing = null;
        if (billing == null)
        {
            Debug.Log("PlatformSdk: the payment of " + s_Payment + " was not paid");
            return;
        }
        Debug.Log("PlatformSdk: the payment of " + s_Payment + " was paid");
        billing(s_Payment);
    }

    /// <summary>
    /// Shares the photo (path, text, platform, the game's "flag&amp;data") where its file is there, and hands
    /// the client the flag back under ShareSuc, as the share's platform answers a share done.
    /// </summary>
    static void Share(object[] args)
    {
        string path = args.Length > 3 ? args[0] as string : null;
        if (path == null || !File.Exists(path))
        {
            Debug.Log("PlatformSdk: no photo to share");
            return;
        }
        Debug.Log("PlatformSdk: " + Path.GetFileName(path) + " shared on platform " + args[2] + ": " + args[1]);
        Answer("ShareSuc", args[3] as string);
    }

    internal static void Answer(string key, string data)
    {
        GameObject noticer = GameObject.Find("PT_ThirdNoticer");
        if (noticer != null)
        {
            noticer.SendMessage("OnThirdMessage", key + "|" + data, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// file:// of the folder of ResDownloadDir, ending in a slash; empty without the setting.
    /// </summary>
    static string ResDownloadUrl()
    {
        string dir;
        if (!Settings().TryGetValue("ResDownloadDir", out dir) || dir.Length == 0)
        {
            return string.Empty;
        }
        dir = Path.GetFullPath(Path.Combine(Application.dataPath, dir)).Replace('\\', '/').TrimEnd('/');
        return "file://" + dir + "/";
    }

    static Dictionary<string, string> Settings()
    {
        Dictionary<string, string> settings = new Dictionary<string, string>();
        string path = Path.Combine(Application.dataPath, "PlatformSdk.txt");
        if (File.Exists(path))
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith("#"))
                {
                    settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }
        return settings;
    }
}

/// <summary>
/// The SDK's sign-in screen: the user's name typed into m_InputUser, then OnSignInClick; without a name it
/// stays, asking for one (m_Hint).
/// </summary>
public class PlatformSignIn : MonoBehaviour
{
    public const string ObjectName = "PlatformSignIn";

    public UIInput m_InputUser;
    public UILabel m_Hint;

    internal static void Open()
    {
        if (GameObject.Find(ObjectName) != null)
        {
            return;
        }
        GameObject go = new GameObject(ObjectName);
        Object.DontDestroyOnLoad(go);
        GameObject input = new GameObject("m_InputUser");
        input.transform.parent = go.transform;
        PlatformSignIn signIn = go.AddComponent<PlatformSignIn>();
        signIn.m_InputUser = input.AddComponent<UIInput>();
        signIn.m_InputUser.label = input.AddComponent<UILabel>();
        GameObject hint = new GameObject("m_Hint");
        hint.transform.parent = go.transform;
        signIn.m_Hint = hint.AddComponent<UILabel>();
    }

    void OnSignInClick()
    {
        string user = m_InputUser.text.Trim();
        if (user.Length == 0)
        {
            m_Hint.text = "Enter the user name.";
            return;
        }
        Destroy(gameObject);
        PlatformSdk.SignIn(user);
    }
}
