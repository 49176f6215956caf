/*
 * Supplies the platform-specific values that shared code reads through CommonValue: storage paths,
 * phone OS, resource download URL, free memory, network type, package state and a font-clearing
 * hook. Registration happens as a side effect of reading RegistListener, which assigns all eight
 * CommonValue delegates and returns a confirmation string. The getter therefore has to be
 * evaluated before these callbacks are expected to point here. The download URL, network type and
 * memory getters query the Android SDK side only while SystemSetting.IsWWWDownLoadOpen is set.
 * Otherwise they return fixed defaults.
 */
using System;
using LoveDance.Client.Common;
using UnityEngine;
using LoveDance.Client.Data.Setting;

public class CommonValueListener
{
    /// <summary>
    /// A property getter with a side effect. Reading it again simply reassigns the same delegates.
    /// </summary>
    public static string RegistListener
    {
        get
        {
            CommonValue.StorageRootDirCB = GetStorageRootDir;
            CommonValue.StorageDirCB = GetStorageDir;
            CommonValue.PhoneOSCB = GetPhoneOS;
            CommonValue.StorageDownLoadURLCB = GetResDownLoadURL;
            CommonValue.StorageMemorySizeCB = GetMemorySize;
            CommonValue.StorageNetWorkTypeCB = GetNetWorkType;
            CommonValue.IsNewPackage = GetIsNewPackage;
            CommonValue.ClearFontCB = ClearFont;

            return "Regist CommonValue success.";
        }
    }

    private static string GetResDownLoadURL()
    {
        // Stays empty when the download switch is off, so callers then receive an empty URL.
        string downLoadURl = string.Empty;
        if (SystemSetting.IsWWWDownLoadOpen)
        {
            downLoadURl = PAndroidInterface.CallMethod<string>("com.ixlefen.common.inface.SDKManager", "getResDownloadUrl");            
        }

        Debug.Log("GetResDownLoadURL : " + downLoadURl);

        return downLoadURl;
    }
    private static string GetNetWorkType()
    {
        // Used as the network type whenever the SDK is not queried.
        string netWorkType = "1";
        if (SystemSetting.IsWWWDownLoadOpen)
        {
            netWorkType = PAndroidInterface.CallMethod<string>("com.ixlefen.common.inface.SDKManager", "getNetworkType");
        }

        Debug.Log("GetNetWorkType : " + netWorkType);

        return netWorkType;
    }
    private static string GetMemorySize()
    {
        // A large fixed free-memory figure stands in for the SDK value while the download switch
        // is off.
        string memorySize = "1000000000000";
        if (SystemSetting.IsWWWDownLoadOpen)
        {
            memorySize = PAndroidInterface.CallMethod<string>("com.ixlefen.common.inface.SDKManager", "getCurrentAvailableMemorySize");
        }

        Debug.Log("GetMemorySize : " + memorySize);

        return memorySize;
    }
    private static string GetStorageRootDir()
    {
        string storageRootDir = String.Empty;
        storageRootDir = PCommonLogic.GetAndroidSDCardDir();

        return storageRootDir;
    }

    private static string GetStorageDir()
    {
        return PCommonLogic.GetStorageDir();
    }

    private static Phone_OS GetPhoneOS()
    {
        // Always reports Android.
        Phone_OS phoneOS = Phone_OS.Android;

        return phoneOS;
    }

    private static bool GetIsNewPackage()
    {
        bool isNewPackage = false;
        // The package flag handed to CommonValue is whatever PAutoUpdateLogic.IsBasicPackage
        // returns.
        isNewPackage = PAutoUpdateLogic.IsBasicPackage();

        return isNewPackage;
    }

    private static void ClearFont()
    {
        UIFont.ClearDynamicFontImmediate();
    }
}
