/*
 * Runs as a persistent singleton that downloads the server asset-bundle config files.
 * InitDownLoadControl creates its GameObject; Awake keeps that object across scene loads and
 * publishes it as the instance. StartDownloadConfig, when WWW downloads are enabled, records each
 * name in CommonDef.SD_ASSETBUNDLECONFIGS as pending and queues it with WWWDownLoader. Each
 * completion removes its key, parses the text and unregisters the callback; when nothing is
 * pending, it runs the resource version check if the client config is already parsed, and then
 * marks the server config as parsed.
 */
using System;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Loader;
using System.Collections.Generic;
using UnityEngine;


public class DownLoadControl : MonoBehaviour 
{
    private List<string> m_listDownLoadConfig = new List<string>();
    private static DownLoadControl mInstance = null;
    public static DownLoadControl downLoadControl
    {
        get { return mInstance; }
    }

    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        // The most recent Awake becomes the instance.
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    public static void InitDownLoadControl()
    {
        GameObject go = new GameObject();
        if (go != null)
        {
            go.name = "DownLoadControl";
            go.AddComponent<DownLoadControl>();
        }
        else
        {
            Debug.LogError("InitDownLoadControl faild. GameObjet can not be null.");
        }
    }

    public void CallBack_NetowrkType(string strType)
    {
        // The string is parsed as an integer and cast to NetworkType; non-numeric text makes
        // Convert.ToInt32 throw a FormatException.
        CommonValue.NetWorkType = (NetworkType)System.Convert.ToInt32(strType);
    }

    public static void StartDownloadConfig()
    {
        if(mInstance != null)
        {
            mInstance.LoadConfig();
        }
        else
        {
            UnityEngine.Debug.Log("DownLoadControl StartDownloadConfig,mInstance can not be null.");
        }
    }

    private void LoadConfig()
    {
        // When downloads are disabled, nothing is queued and HasParseServerConfig is never set
        // here.
        if(SystemSetting.IsWWWDownLoadOpen == false)
        {
            return;
        }
        //加载配置文件
        for (int i = 0; i < CommonDef.SD_ASSETBUNDLECONFIGS.Length; i++)
        {
            m_listDownLoadConfig.Add(CommonDef.SD_ASSETBUNDLECONFIGS[i]);
        }

        for (int i = 0; i < CommonDef.SD_ASSETBUNDLECONFIGS.Length; i++)
        {
            WWWDownLoader.AddDownLoad(CommonDef.SD_ASSETBUNDLECONFIGS[i], DownLoadAssetType.AssetConfig, DownloadConfigFinish, null);
        }
    }
    private void DownloadConfigFinish(string strKey)
    {
        // An unknown key is only logged; its text is still parsed below.
        if (m_listDownLoadConfig.Contains(strKey))
        {
            m_listDownLoadConfig.Remove(strKey);
        }
        else
        {
            Debug.Log("There is no config");
        }
        Debug.Log(strKey);

        string strCon = WWWDownLoader.GetTextAsset(strKey);
        WWWDownLoader.RemoveDownLoad(strKey, DownloadConfigFinish);
        if (string.IsNullOrEmpty(strCon) == false)
        {
            WWWDownLoaderConfig.ParseServerResourcesConfig(strCon);
        }
        else
        {
            Debug.Log("DownLoadControl DownloadConfigFinish, Config is null. " + strKey);
        }

        if (m_listDownLoadConfig.Count == 0)
        {
            // The version check runs here only if the client config was parsed first;
            // HasParseServerConfig is set either way.
            if (WWWDownLoaderConfig.HasParseClientConfig == true)
            {
                WWWDownLoaderConfig.CheckResVersion();
            }
            WWWDownLoaderConfig.HasParseServerConfig = true;
        }
    }
}
