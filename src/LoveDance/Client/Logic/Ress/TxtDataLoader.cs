/*
 * Loads a text config file through TxtLoader in steps and passes the resulting bytes to a parsing
 * hook. Load drives TxtLoader.LoadTxtConfig, then calls the virtual LoadDataFromBuffer, then
 * releases the TxtLoader. Each subclass overrides the hook: it wraps a non-empty buffer in a
 * MemoryStream and passes it to one manager's parse method. When the buffer is null or empty, it
 * logs an error instead.
 */
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Chat;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network;
using LoveDance.Client.Common.Messengers;
using System.Collections.Generic;

namespace LoveDance.Client.Logic.Ress
{
    public class TxtDataLoader
    {
        public TxtDataLoader()
        {
        }
        /// <summary>
        /// The iterator must be driven to its end, for example as a Unity coroutine; parsing and
        /// release happen only after the inner loader finishes.
        /// </summary>
        public IEnumerator Load(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir,
                               string netParentPath, string fileName)
        {
            TxtLoader txtLoader =
                new TxtLoader(assetDir, assetWWWDir, inAssetDir, inAssetWWWDir, netParentPath, fileName);
            IEnumerator itor = txtLoader.LoadTxtConfig();
            // Yields null once for each inner step and drops whatever the inner iterator yields,
            // so under a coroutine each step takes one frame.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Runs only after loading finishes; the overrides check for null or empty bytes before
            // parsing.
            this.LoadDataFromBuffer(txtLoader.TxtBytes);

            // The loader is released only after the hook returns, so parsing sees its bytes first.
            txtLoader.ReleaseTxtLoader();
            txtLoader = null;
        }

        /// <summary>
        /// Does nothing here, so calling Load on the base class reads the file and drops the bytes.
        /// </summary>
        public virtual void LoadDataFromBuffer(byte[] bytes)
        {
            
        }
    }

    public class CChatDenyLoader : TxtDataLoader
    {
        public CChatDenyLoader()
        {

        }
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            // Null or zero-length data skips parsing and logs an error.
            if (null != bytes && bytes.Length > 0)
            {
                // The stream is disposed when the using block ends, so ParseChatDeny can read it
                // only during this call.
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    CChatDenyMgr.ParseChatDeny(stream);
                    stream.Close();
                }
            }
            else
            {
                // buffer error
                Debug.LogError("CChatDenyLoader LoadTip, Load txt Error");
            }

        }
    }

    /// <summary>
    /// 加载提示表
    /// </summary>
    public class LoadingTipsLoader : TxtDataLoader
    {
        public LoadingTipsLoader()
        {

        }
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            // Same guard as the other loaders: the tip parser runs only on a non-empty buffer.
            if (null != bytes && bytes.Length > 0)
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    LoadingTipsMgr.ParseTip(stream);
                    stream.Close();
                }
            }
            else
            {
                // buffer error
                Debug.LogError("LoadingTipsLoader LoadTip, Load txt Error");
            }

        }
    }
    /// <summary>
    /// 加载系统消息表
    /// </summary>
    public class SystemTipsLoader : TxtDataLoader
    {
        public SystemTipsLoader()
        {

        }
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            // Empty or missing bytes leave ParseSysTip uncalled and log an error.
            if (null != bytes && bytes.Length > 0)
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    SystemTipsMgr.ParseSysTip(stream);
                    stream.Close();
                }
            }
            else
            {
                // buffer error
                Debug.LogError("SystemTipsLoader LoadTip, Load txt Error");
            }

        }
    }

    /// <summary>
    /// 加载分享配置
    /// </summary>
    public class ShareContentLoader : TxtDataLoader
    {
        public ShareContentLoader()
        {

        }
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            // ParseShareConfig receives the whole buffer as a stream positioned at its start.
            if (null != bytes && bytes.Length > 0)
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    ShareContentMgr.ParseShareConfig(stream);
                    stream.Close();
                }
            }
            else
            {
                // buffer error
                Debug.LogError("ShareContentLoader LoadTip, Load txt Error");
            }

        }
    }
}
