/*
 * Manages role photos in three ways: it uploads image bytes to an HTTP servlet, downloads them
 * into .lwp files on disk, and loads those files into a reference-counted texture cache shared by
 * all callers. Cache keys and file names are built the same way, from the roleId, an underscore
 * and the photo type as a byte, so role 1001 with type 2 maps to "1001_2" and "1001_2.lwp".
 * InitPhotoLoader must set both directory roots before any path is built. Upload and download run
 * as coroutines on an instance. They report a simulated percentage in m_Progress and the request
 * error in m_ErrorMsg, which the ErrorMsg properties turn into message keys once the coroutine
 * ends.
 */
namespace LoveDance.Client.Loader
{
    using LoveDance.Client.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public class PhotoLoader
    {
        /// <summary>
        /// Static, so the cache and its reference counts are shared across all instances and
        /// callers. Each entry holds a texture and the raw bytes it was decoded from.
        /// </summary>
        private static Dictionary<string, PhotoInfo> m_LocalTextureDic = new Dictionary<string, PhotoInfo>();
        public float m_Progress;
        private static string m_AssetDir = string.Empty;
        private static string m_AssetWWWDir = string.Empty;
        private string m_ErrorMsg = string.Empty;
        /// <summary>
        /// Both transfer coroutines keep their request in this one field, so an instance should run
        /// only one transfer at a time.
        /// </summary>
        private WWW m_WWW;

        public static void InitPhotoLoader(string assetDir, string assetWWWDir)
        {
            m_AssetDir = assetDir;
            m_AssetWWWDir = assetWWWDir;
        }

        /// <summary>
        /// Waits for the request to finish, then either adds a cache entry with a count of 1, or,
        /// if imageName is already cached, adds one to its count. In the second case it swaps in
        /// the new texture only when the MD5 of the new bytes differs from the stored bytes. For
        /// example, loading an unchanged file twice leaves one texture with a count of 2, which
        /// needs two ReleaseLocalTexture calls to free.
        /// </summary>
        public static IEnumerator LoadTextureLocal(string imageName, string filePath)
        {
            WWW www = new WWW(filePath);
            using (www)
            {
                while (((www != null) && !www.isDone))
                {
                    yield return null;
                }
                if (www != null)
                {
                    if (www.error == null)
                    {
                        PhotoInfo info = null;
                        if (m_LocalTextureDic.ContainsKey(imageName))
                        {
                            info = m_LocalTextureDic[imageName];
                            info.m_AssetRefer++;
                            string strBytesMd5 = XQMD5.GetByteMd5String(info.m_Bytes);
                            string strFileMd5 = XQMD5.GetByteMd5String(www.bytes);
                            if (!strFileMd5.Equals(strBytesMd5))
                            {
                                // The old texture is destroyed before being replaced so its memory
                                // is freed. The count still rises, because each load needs a
                                // matching release.
                                UnityEngine.Object.Destroy(info.m_Texture);
                                info.m_Texture = www.texture;
                                info.m_Bytes = www.bytes;
                            }
                        }
                        else
                        {
                            info = new PhotoInfo();
                            info.m_AssetRefer = 1;
                            info.m_Texture = www.texture;
                            info.m_Bytes = www.bytes;
                            m_LocalTextureDic.Add(imageName, info);
                        }
                    }
                    else
                    {
                        // On a failed request the cache is left unchanged, including the count.
                        Debug.LogError("Load Local failed." + www.error);
                    }
                    www.Dispose();
                    www = null;
                }
                else
                {
                    Debug.LogError("www is null.");
                }
            }
        }

        public static IEnumerator LoadTextureLocal(uint roleId, PhotoType photoType)
        {
            string imageName = roleId.ToString() + "_" + ((byte) photoType);
            // The file is read through the WWW-style root. JudgeHasTextureLocal,
            // SaveAsLocalTexture and DeleteLocalTexture use m_AssetDir with the same file name.
            string filePath = m_AssetWWWDir + imageName + ".lwp";
            IEnumerator itor = LoadTextureLocal(imageName, filePath);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void ReleaseLocalTexture(uint roleId, PhotoType photoType)
        {
            string key = roleId + "_" + ((byte) photoType);
            if (m_LocalTextureDic.ContainsKey(key))
            {
                PhotoInfo info = m_LocalTextureDic[key];
                if (info != null)
                {
                    info.m_AssetRefer--;
                    // The texture is destroyed and the entry removed only when the last holder
                    // releases it. A key that is not cached is ignored.
                    if (info.m_AssetRefer <= 0)
                    {
                        UnityEngine.Object.Destroy(info.m_Texture);
                        info.m_Texture = null;
                        info.m_Bytes = null;
                        m_LocalTextureDic.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the photo was never loaded or has already been fully released.
        /// </summary>
        public static PhotoInfo GetLocalTexture(uint roleId, PhotoType photoType)
        {
            string key = string.Empty + roleId + "_" + ((byte) photoType);
            if (m_LocalTextureDic.ContainsKey(key))
            {
                return m_LocalTextureDic[key];
            }
            return null;
        }

        /// <summary>
        /// Checks only that the file exists on disk, not whether it is loaded into the cache.
        /// </summary>
        public static bool JudgeHasTextureLocal(uint roleId, PhotoType photoType)
        {
            string str = m_AssetDir + roleId + "_" + ((byte) photoType) + ".lwp";
            return File.Exists(str);
        }

        public IEnumerator UplaodPhoto(uint roleId, PhotoType photoType, string textureMD5, byte[] b, string uploadIP, int uploadPort, string serverId)
        {
            // Progress is simulated rather than measured from bytes sent. It is set to 10, then
            // 12, then rises by one point per frame up to 85 while the request runs, and up to 90
            // while uploadProgress is below 1.
            this.m_Progress = 10f;
            string url = "http://" + uploadIP + ":" + uploadPort + "/AndroidServer/servlet/HttpServlet?roleId=" + roleId + "&textureType=" + ((byte) photoType) + "&textureMD5=" + textureMD5 + "&serverid=" + serverId;
            WWWForm form = new WWWForm();
            form.AddBinaryData("textureBytes", b);
            this.m_Progress = 12f;
            using (this.m_WWW = new WWW(url, form))
            {
                while ((this.m_WWW != null) && !this.m_WWW.isDone)
                {
                    if (this.m_Progress < 85f)
                    {
                        this.m_Progress += 1f;
                    }
                    yield return null;
                }
                if (this.m_WWW != null)
                {
                    // Kept for the ErrorMsg properties; it is null when the request itself
                    // succeeded.
                    this.m_ErrorMsg = this.m_WWW.error;
                    if (this.m_WWW.error == null)
                    {
                        while ((this.m_WWW != null) && (this.m_WWW.uploadProgress < 1f))
                        {
                            if (this.m_Progress < 90f)
                            {
                                this.m_Progress += 1f;
                            }
                            yield return null;
                        }
                        Dictionary<string, string> resp = this.m_WWW.responseHeaders;
                        // The server's verdict comes from the RESULT header. bool.Parse of "true"
                        // gives 100, "false" gives 0, and other text throws a FormatException. A
                        // missing header leaves progress at its last simulated value.
                        if (resp.ContainsKey("RESULT"))
                        {
                            if (bool.Parse(resp["RESULT"]))
                            {
                                this.m_Progress = 100f;
                            }
                            else
                            {
                                this.m_Progress = 0f;
                                Debug.Log("Upload failed." + this.m_WWW.url);
                            }
                        }
                    }
                    else
                    {
                        this.m_Progress = 0f;
                        Debug.LogError("Upload failed.error=" + this.m_WWW.error);
                    }
                    this.m_WWW.Dispose();
                    this.m_WWW = null;
                }
                else
                {
                    this.m_Progress = 0f;
                    Debug.Log("www is null." + roleId);
                }
            }
        }

        public IEnumerator DownloadPhoto(uint roleId, PhotoType photoType, string textureMD5, string downloadIP, int downloadPort, string serverId)
        {
            string imageName = roleId.ToString() + "_" + ((byte) photoType);
            this.m_Progress = 10f;
            // Unlike the upload, the parameters travel as fields of a POST form rather than in the
            // query string.
            string path = "http://" + downloadIP + ":" + downloadPort + "/AndroidServer/servlet/HttpDownLoadServlet";
            WWWForm form = new WWWForm();
            form.AddField("roleId", roleId.ToString());
            form.AddField("textureType", (int) ((byte) photoType));
            form.AddField("textureMD5", textureMD5);
            form.AddField("serverid", serverId);
            using (this.m_WWW = new WWW(path, form))
            {
                this.m_Progress = 12f;
                while ((this.m_WWW != null) && !this.m_WWW.isDone)
                {
                    if (this.m_Progress < 90f)
                    {
                        this.m_Progress++;
                    }
                    yield return null;
                }
                if (this.m_WWW != null)
                {
                    this.m_ErrorMsg = this.m_WWW.error;
                    if (this.m_WWW.error == null)
                    {
                        Dictionary<string, string> resp = this.m_WWW.responseHeaders;
                        if (resp.ContainsKey("RESULT"))
                        {
                            // A true RESULT saves the body as the local .lwp file, and a false one
                            // deletes any existing file, so the disk copy follows the server. Both
                            // cases end at 100, so a false RESULT is not reported as an error.
                            if (bool.Parse(resp["RESULT"]))
                            {
                                this.m_Progress = 92f;
                                this.SaveAsLocalTexture(this.m_WWW.bytes, roleId, photoType);
                            }
                            else
                            {
                                this.DeleteLocalTexture(roleId, photoType);
                            }
                            this.m_Progress = 100f;
                        }
                    }
                    else
                    {
                        this.m_Progress = 0f;
                        Debug.LogError("Download failed." + this.m_WWW.error);
                    }
                    this.m_WWW.Dispose();
                    this.m_WWW = null;
                }
                else
                {
                    this.m_Progress = 0f;
                    Debug.Log("www is null," + imageName);
                }
            }
        }

        /// <summary>
        /// File errors are logged rather than thrown, so a failed delete leaves the old file in
        /// place without stopping the download.
        /// </summary>
        private void DeleteLocalTexture(uint roleId, PhotoType photoType)
        {
            string filePath = m_AssetDir + roleId + "_" + ((byte) photoType) + ".lwp";
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception);
                }
            }
        }

        public void SaveAsLocalTexture(byte[] b, uint roleId, PhotoType photoType)
        {
            // Null or empty data writes nothing and leaves any existing file as it was.
            if ((b != null) && (b.Length > 0))
            {
                string path = m_AssetDir + roleId + "_" + ((byte) photoType) + ".lwp";
                if (!Directory.Exists(m_AssetDir))
                {
                    Directory.CreateDirectory(m_AssetDir);
                }
                // FileMode.Create creates the file or truncates an existing one, so a new download
                // replaces the old photo. An exception from Write is not caught here.
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    fs.Write(b, 0, b.Length);
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            fs.Close();
                        }
                        catch (Exception exception2)
                        {
                            Debug.LogError("PhotoLoader,Save texture to local failed." + ex + "," + exception2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads "Upload_Error" when the request failed, and "Upload_Error_Data" when progress
        /// ended at 0 without a request error, such as after a false RESULT. Otherwise it is empty.
        /// It is meaningful only after UplaodPhoto has finished.
        /// </summary>
        public string ErrorMsgUpload
        {
            get
            {
                string str = string.Empty;
                if (!string.IsNullOrEmpty(this.m_ErrorMsg))
                {
                    return "Upload_Error";
                }
                if (this.m_Progress == 0f)
                {
                    str = "Upload_Error_Data";
                }
                return str;
            }
        }

        /// <summary>
        /// Only request errors are reported; a false RESULT, which deletes the local file, reads as
        /// empty.
        /// </summary>
        public string ErrorMsgDownload
        {
            get
            {
                string str = string.Empty;
                if (!string.IsNullOrEmpty(this.m_ErrorMsg))
                {
                    return "Download_Error";
                }
                return str;
            }
        }
    }
}
