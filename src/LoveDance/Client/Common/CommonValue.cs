using System;
using System.IO;
using UnityEngine;

namespace LoveDance.Client.Common
{
    /// <summary>
    /// Values of the running client: its folders, the package it was installed from, the phone and
    /// network it runs on. The platform layer registers the callbacks (CommonValueListener); without
    /// them the folders lie under Application.persistentDataPath (written) and Application.dataPath
    /// (shipped with the client).
    /// </summary>
    public static class CommonValue
    {
        public enum Group_Attribute
        {
            E_Attribute_New = 2,
        }

        public static Func<string> StorageRootDirCB;
        public static Func<string> StorageDirCB;
        public static Func<Phone_OS> PhoneOSCB;
        public static Func<string> StorageDownLoadURLCB;
        public static Func<string> StorageMemorySizeCB;
        public static Func<string> StorageNetWorkTypeCB;
        public static Func<bool> IsNewPackage;
        public static Action ClearFontCB;

        /// <summary>
        /// A new (basic) package holds only part of the resources; the rest is downloaded.
        /// </summary>
        public static Package_Type s_PackageType = Package_Type.All;

        private static NetworkType s_NetWorkType = NetworkType.None;

        /// <summary>
        /// The camera of the scene being shown; the scene sets it when its camera is ready.
        /// </summary>
        public static Camera CurrentSceneCamera { get; set; }

        public static NetworkType NetWorkType
        {
            get
            {
                if (s_NetWorkType == NetworkType.None && StorageNetWorkTypeCB != null)
                {
                    int type;
                    if (int.TryParse(StorageNetWorkTypeCB(), out type))
                    {
                        s_NetWorkType = (NetworkType)type;
                    }
                }
                return s_NetWorkType;
            }
            set { s_NetWorkType = value; }
        }

        public static Phone_OS PhoneOS
        {
            get
            {
                if (PhoneOSCB != null)
                {
                    return PhoneOSCB();
                }
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return Phone_OS.Android;
                    case RuntimePlatform.IPhonePlayer:
                        return Phone_OS.Ios;
                    default:
                        return Phone_OS.None;
                }
            }
        }

        /// <summary>
        /// The writable root, ending in '/'.
        /// </summary>
        public static string StorageDir
        {
            get
            {
                string dir = StorageDirCB != null ? StorageDirCB() : null;
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Application.persistentDataPath;
                }
                return EndSlash(dir);
            }
        }

        /// <summary>
        /// The root of what ships with the client (res/), ending in '/'.
        /// </summary>
        public static string InAssetDir
        {
            get { return EndSlash(Application.dataPath); }
        }

        public static string ConfDir
        {
            get { return MakeDir(StorageDir + "Conf/"); }
        }

        public static string LogDir
        {
            get { return StorageDir + "Log/"; }
        }

        public static string ImageDir
        {
            get { return MakeDir(StorageDir + "Image/"); }
        }

        public static string MusicDir
        {
            get { return StorageDir + "Music/"; }
        }

        public static string MusicWWWDir
        {
            get { return "file://" + MusicDir; }
        }

        public static string InMusicWWWDir
        {
            get { return "file://" + InAssetDir + "Music/"; }
        }

        /// <summary>
        /// Relative to the download server (NetResServerDir).
        /// </summary>
        public static string NetMusicDir
        {
            get { return "Music/"; }
        }

        public static string PetChildDir
        {
            get { return "Pet/"; }
        }

        /// <summary>
        /// The resource download server; empty when the platform gives none.
        /// </summary>
        public static string NetResServerDir
        {
            get
            {
                string url = StorageDownLoadURLCB != null ? StorageDownLoadURLCB() : null;
                return url == null ? string.Empty : url;
            }
        }

        private static string EndSlash(string dir)
        {
            dir = dir.Replace('\\', '/');
            return dir.EndsWith("/") ? dir : dir + "/";
        }

        private static string MakeDir(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }
    }
}
