using UnityEngine;

/// <summary>
/// Helpers shared by the windows: the shared font, sprite sizes, and the calls into the
/// platform's SDKs (payment, user info, voice, feedback, toasts).
/// </summary>
public static partial class GlobalFunc
{
    /// <summary>
    /// The scale that shows the sprite at its size on the atlas, e.g. (64, 32, 1) for a sprite of
    /// 64 x 32 pixels; (1, 1, 1) when the atlas has no such sprite.
    /// </summary>
    public static Vector3 SpriteScale(UIAtlas atlas, string spriteName)
    {
        UIAtlas.Sprite sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite == null)
        {
            Debug.LogError("GlobalFunc SpriteScale, no sprite " + spriteName);
            return Vector3.one;
        }
        return new Vector3(sprite.outer.width, sprite.outer.height, 1f);
    }

    /// <summary>
    /// Puts the shared font (GlobalValue.s_UIFont) on every label under go, inactive ones too.
    /// </summary>
    public static void SetFont(GameObject go)
    {
        if (go == null || GlobalValue.s_UIFont == null)
        {
            return;
        }
        UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; ++i)
        {
            labels[i].font = GlobalValue.s_UIFont;
        }
    }

    /// <summary>
    /// Starts the download of the full resource package.
    /// </summary>
    public static void ShowDownloadPackage()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// Hands the platform the payment string of the role that entered the world, with the role's
    /// id, name and level, and money, VIP level and group where the platform wants them.
    /// </summary>
    public static void SetPlatformPaymentString(params string[] paymentInfo)
    {
        PCommonLogic.CallPlatformMethod("setPaymentString", paymentInfo);
    }

    /// <summary>
    /// loginType: "qqLogin" or "wxLogin", the Tencent login the payment goes through.
    /// </summary>
    public static void SetPlatformPaymentStringTencent(string loginType)
    {
        PCommonLogic.CallPlatformMethod("setPaymentStringTencent", loginType);
    }

    /// <summary>
    /// Tells the platform which account and role entered which server.
    /// </summary>
    public static void SetPlatformUserInfo(string payment, string serverName, string roleId, string roleName,
        string roleLevel, string money, string group, string vipLevel)
    {
        PUserInfo userInfo = new PUserInfo();
        userInfo.AccountID = ThirdData.m_AccountId;
        userInfo.UserName = ThirdData.m_AccountName;
        userInfo.PID = ThirdData.m_Pid;
        userInfo.PUID = ThirdData.m_Puid;
        userInfo.ServerID = ThirdData.m_ServerId;
        userInfo.ServerName = serverName;
        userInfo.PaymentString = payment;
        userInfo.RoleId = roleId;
        userInfo.RoleName = roleName;
        userInfo.RoleLevel = roleLevel;
        userInfo.Money = money;
        userInfo.Group = group;
        userInfo.VipLevel = vipLevel;
        PCommonLogic.SendUserInfoMessage(userInfo);
    }

    /// <summary>
    /// currencys: the currency ids the role may see, each followed by '-', e.g. "1-2-".
    /// </summary>
    public static void SetCurrencys(string currencys)
    {
        PCommonLogic.CallPlatformMethod("setCurrencys", currencys);
    }

    public static void OnLevelUp(int level)
    {
        PCommonLogic.CallPlatformMethod("onLevelUp", level.ToString());
    }

    public static void DidLogin(uint roleId)
    {
        PCommonLogic.CallPlatformMethod("didLogin", roleId.ToString());
    }

    /// <summary>
    /// Sends one of the PEventMessage events by its number, e.g. 3 opens the user center.
    /// </summary>
    public static void SendPlatformUnityMsg(int what)
    {
        PCommonLogic.SendPlatformMessage((PEventMessage)what);
    }

    public static void ShowAccountMgr(string puid)
    {
        PCommonLogic.CallPlatformMethod("showAccountMgr", puid);
    }

    public static void ShowFeedback(string accountId, string serverId)
    {
        PFeedbackLogic.ShowFeedback(accountId, serverId);
    }

    /// <summary>
    /// Asks the platform whether the player's feedback has new answers; the answer comes back to
    /// the callback registered with PCommonLogic.GetFeedbackData.
    /// </summary>
    public static void SendFeedBackInfo()
    {
        PCommonLogic.CallPlatformMethod("getFeedbackData", ThirdData.m_AccountId, ThirdData.m_ServerId);
    }

    public static void ShowToast(string tips)
    {
        PCommonLogic.ShowToast(tips);
    }

    /// <summary>
    /// Logs the role into the voice chat SDK.
    /// </summary>
    public static void VoiceLogin(string roleName)
    {
        PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_GOTYEA, "login", roleName);
    }

    /// <summary>
    /// Plays a voice message of the chat by its address at the voice chat SDK.
    /// </summary>
    public static void PlayVoice(string voiceUrl)
    {
        PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_GOTYEA, "playVoice", voiceUrl);
    }
}
