/*
 * Declares native iOS functions for payment, third-party login, sharing, voice, analytics and
 * package queries. Each has a public static wrapper with the same purpose for game code to call.
 * Only IOSThirdExitGame calls its native function, and only when running as an iPhone player.
 * Every other wrapper has an empty body or returns a fixed default (string.Empty, false or 0), so
 * callers get the same results on every platform.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Object = UnityEngine.Object;

public class InterfaceiPhone : MonoBehaviour
{
    /// <summary>
    /// "__Internal" tells Unity the symbol is linked statically into the iOS player binary. On any
    /// other platform a call fails at runtime for lack of the entry point, so each call must sit
    /// behind a platform check like the one in IOSThirdExitGame.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _IOSOffcialRecharge(string str);

    [DllImport("__Internal")]
    private static extern void _IOSOffcialPayment(string str);

    [DllImport("__Internal")]
    private static extern void _IOSOffcialAcount(string str);

    [DllImport("__Internal")]
    private static extern void _IOSThirdLoginControl(string PlatformName);

    [DllImport("__Internal")]
    private static extern void _IOSThirdUserCenter(string PlatformName);

    [DllImport("__Internal")]
    private static extern void _IOSThirdUserDatePicker(string date);

    [DllImport("__Internal")]
    private static extern void _IOSThirdManagerClass(int what, string PlatformName);

    [DllImport("__Internal")]
    private static extern void _IOSThirdImagePicker(string flog, string picker);

    [DllImport("__Internal")]
    private static extern void _IOSThirdShareInfomation(string path, string shareContent);

    /// <summary>
    /// P/Invoke matches arguments by position, so these four strings must keep the order of the
    /// native signature.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _IOSThirdWechatShareInfomation(string share_filepath, string share_filecontent,
                                                              string share_platformType, string share_SenceType);

    [DllImport("__Internal")]
    private static extern void _IOSThirdSavePhotos(string path, string filename);

    /// <summary>
    /// Returns a marshalled native string; no wrapper shown passes it on.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string _IOSThirdGetServerName();

    [DllImport("__Internal")]
    private static extern void _IOSThirdShowFeedback(string accoutId, string serverId);

    [DllImport("__Internal")]
    private static extern void _IOSThirdRatingNotification();

    [DllImport("__Internal")]
    private static extern void _IOSForgetPassword(string accountName);

    [DllImport("__Internal")]
    private static extern void _IOSAccountMgr(int roleID);

    [DllImport("__Internal")]
    private static extern void _IOSDataStatistics(int type, string userName);

    [DllImport("__Internal")]
    private static extern void _IOSThirdUploadSrcoeGameCenter(int param1, string param2, string param3, string param4);

    [DllImport("__Internal")]
    private static extern void _AnalysisCreateRoleSuccess(string msg, string roleName);

    [DllImport("__Internal")]
    private static extern void _AnalysisLevelUp(int lvl, string roleName);

    [DllImport("__Internal")]
    private static extern void _GotyeaLogin(string username, string ip, string port);

    [DllImport("__Internal")]
    private static extern void _StartPlay(string url);

    [DllImport("__Internal")]
    private static extern void _StopPlay();

    [DllImport("__Internal")]
    private static extern void _StartTalkTo();

    [DllImport("__Internal")]
    private static extern void _StopTalkTo();

    [DllImport("__Internal")]
    private static extern void _GetQuxiaoluyin();


    [DllImport("__Internal")]
    private static extern void _IOSThridVoiceShowToast(string msg);


    [DllImport("__Internal")]
    private static extern void _IOSOnLevelUp(string level);

    [DllImport("__Internal")]
    private static extern void _IOSSetAudioSpeakerCategory();

    [DllImport("__Internal")]
    private static extern void _IOSDidLogin(int roleId);

    [DllImport("__Internal")]
    private static extern void _IOSSetCurrencys(string currency);

    [DllImport("__Internal")]
    private static extern string _IOSGetServers();

    [DllImport("__Internal")]
    private static extern void _setUserInfo(string tempinfo);

    [DllImport("__Internal")]
    private static extern void _setUserAccountInfo(string account, string pwd);

    [DllImport("__Internal")]
    private static extern bool _isBasePackage();

    [DllImport("__Internal")]
    private static extern string _getExtraPackageSize();

    [DllImport("__Internal")]
    private static extern void _showDownloadExtraPackage();

    [DllImport("__Internal")]
    private static extern int _UseInternalLogin();

    /// <summary>
    /// Six arguments matched by position; the bool parameters use the default marshalling for bool.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void _SetRechargeArgs(uint mCoin, uint mBindCoin, uint money, bool isOpenQuota, bool isFirstRecharge, string everyQuota);

    [DllImport("__Internal")]
    private static extern string _getCurrentAvailableMemorySize();

    [DllImport("__Internal")]
    private static extern string _getNetworkType();


    [DllImport("__Internal")]
    private static extern string _getResDownloadUrl();

    [DllImport("__Internal")]
    private static extern string _IOSThirdLBS();

    [DllImport("__Internal")]
    private static extern void _IOSThirdExitGame(string exit_flog);

    [DllImport("__Internal")]
    private static extern void _IOSThirdVoteView(string str);

    /// <summary>
    /// Does nothing on any platform; _IOSOffcialRecharge is never reached from here.
    /// </summary>
    public static void IOSOffcialRecharge(string str)
    {
    }

    public static void IOSOffcialPayment(string str)
    {
    }

    public static void IOSOffcialAcount(string str)
    {
    }

    public static void IOSThirdLoginControl(string PlatformName)
    {
    }

    public static void IOSThirdUserCenter(string PlatformName)
    {
    }

    public static void IOSThirdUserDatePicker(string date)
    {
    }

    public static void IOSThirdManagerClass(int what, string PlatformName)
    {
    }

    public static void IOSThirdImagePicker(string flog, string picker)
    {
    }

    public static void IOSThirdShareInfomation(string path, string shareContent)
    {
    }

    public static void IOSThirdWechatShareInfomation(
        string share_filepath,
        string share_filecontent,
        string share_platformType,
        string share_SenceType)
    {
    }

    public static void IOSThirdSavePhotos(string path, string filename)
    {
    }

    /// <summary>
    /// Returns string.Empty instead of asking the native side, so callers get an empty server name
    /// everywhere.
    /// </summary>
    public static string IOSThirdGetServerName()
    {
        return string.Empty;
    }

    public static void IOSThirdShowFeedback(string accoutId, string serverId)
    {
    }

    public static void IOSThirdRatingNotification()
    {
    }

    public static void IOSForgetPassword(string accountName)
    {
    }

    /// <summary>
    /// Takes a uint role id and does nothing with it.
    /// </summary>
    public static void IOSAccountMgr(uint roleID)
    {
    }

    public static void IOSDataStatistics(int type, string userName)
    {
    }

    public static void IOSThirdUploadSrcoeGameCenter(int param1, string param2,
                string param3, string param4)
    {
    }

    public static void AnalysisCreateRoleSuccess(string msg, string roleName)
    {
    }

    public static void AnalysisLevelUp(int lvl, string roleName)
    {
    }

    /// <summary>
    /// Takes login parameters as strings and does nothing with them; _GotyeaLogin is not called.
    /// </summary>
    public static void GotyeaLogin(string username, string ip, string port)
    {
    }

    /// <summary>
    /// The play and talk wrappers from here to GetQuxiaoluyin have empty bodies and call none of
    /// their native counterparts.
    /// </summary>
    public static void StartPlay(string url)
    {
    }

    public static void StopPlay()
    {
    }

    public static void StartTalkTo()
    {
    }

    public static void StopTalkTo()
    {
    }

    public static void GetQuxiaoluyin()
    {
    }

    public static void IOSThridVoiceShowToast(string msg)
    {
    }

    public static void IOSOnLevelUp(string level)
    {
    }

    public static void IOSSetAudioSpeakerCategory()
    {
    }

    public static void IOSDidLogin(int roleId)
    {
    }

    public static void IOSSetCurrencys(string currency)
    {
    }

    /// <summary>
    /// Returns string.Empty in place of the native server list.
    /// </summary>
    public static string IOSGetServers()
    {
        return string.Empty;
    }

    /// <summary>
    /// Neither user-info setter forwards anything, so the values passed are dropped.
    /// </summary>
    public static void setUserInfo(string tempinfo)
    {
    }

    public static void setUserAccountInfo(string account, string pwd)
    {
    }

    /// <summary>
    /// Reports false on every platform.
    /// </summary>
    public static bool isBasePackage()
    {
        return false;
    }

    /// <summary>
    /// Returns string.Empty without querying the native package size.
    /// </summary>
    public static string getExtraPackageSize()
    {
        return string.Empty;
    }

    public static void showDownloadExtraPackage()
    {
    }

    /// <summary>
    /// Returns 0 on every platform.
    /// </summary>
    public static int UseInternalLogin()
    {
        return 0;
    }

    /// <summary>
    /// Accepts the same six recharge arguments as _SetRechargeArgs but forwards none of them.
    /// </summary>
    public static void SetRechargeArgs(uint mCoin, uint mBindCoin, uint money,
        bool isOpenQuota, bool isFirstRecharge, string everyQuota)
    {
    }

    /// <summary>
    /// Named differently from its native counterpart _getCurrentAvailableMemorySize and returns
    /// string.Empty without calling it.
    /// </summary>
    public static string getMemorySize()
    {
        return string.Empty;
    }

    /// <summary>
    /// The network type, download url and location wrappers below each return string.Empty on every
    /// platform.
    /// </summary>
    public static string getNetworkType()
    {
        return string.Empty;
    }

    public static string getResDownloadUrl()
    {
        return string.Empty;
    }

    public static string IOSThirdLBS()
    {
        return string.Empty;
    }

    public static void IOSThirdExitGame(string exit_flog)
    {
        // The check keeps the "__Internal" symbol from being called in the editor or on other
        // platforms, where it is not linked.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Passes the exit flag to the native side unchanged.
            _IOSThirdExitGame(exit_flog);
        }
    }

    /// <summary>
    /// Empty body; the string passed in is dropped on every platform.
    /// </summary>
    public static void IOSThirdVoteView(string str)
    {
    }
}
