using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LoveDance.Client.Data.Setting
{
    /// <summary>
    /// Settings of this build of the client, from res/SystemSetting.txt (columns Key, Value), read
    /// on first use. A key the file lacks reads as off (0).
    /// </summary>
    public static class SystemSetting
    {
        public const string FILE_NAME = "SystemSetting.txt";

        private static Dictionary<string, string> s_Values = null;

        /// <summary>
        /// Whether resources are downloaded from the resource server.
        /// </summary>
        public static bool IsWWWDownLoadOpen
        {
            get { return GetBool("IsWWWDownLoadOpen"); }
        }

        /// <summary>
        /// Empty rounds in a row before the rhythm UI hides.
        /// </summary>
        public static int AdjustRound
        {
            get { return GetInt("AdjustRound", 0); }
        }

        /// <summary>
        /// The channel this build is for (a Platform_Type name), Internal without the setting.
        /// </summary>
        public static Platform_Type Platform
        {
            get
            {
                Platform_Type platform;
                return System.Enum.TryParse(GetValue("Platform"), out platform) ? platform : Platform_Type.Internal;
            }
        }

        public static bool IsOpenCharge()
        {
            return GetBool("IsOpenCharge");
        }

        public static bool IsLogFile()
        {
            return GetBool("IsLogFile");
        }

        public static bool IsShowFrame()
        {
            return GetBool("IsShowFrame");
        }

        /// <summary>
        /// The cloth effect level of a display setting (highDisplay, middleDisplay, lowDisplay),
        /// -1 for a setting this build does not offer.
        /// </summary>
        public static int GetClothEffectLevel(string key)
        {
            return GetInt("ClothEffect_" + key, -1);
        }

        /// <summary>
        /// Reads the file again (and after a change of Application.dataPath).
        /// </summary>
        public static void Reload()
        {
            s_Values = new Dictionary<string, string>();
            string path = Path.Combine(Application.dataPath, FILE_NAME);
            if (!File.Exists(path))
            {
                Debug.LogWarning("SystemSetting: " + path + " is not exist !");
                return;
            }
            using (XQFileStream file = new XQFileStream(File.OpenRead(path)))
            {
                while (file.ReadRow())
                {
                    string key = file.ReadString("Key").Trim();
                    if (key.Length > 0)
                    {
                        s_Values[key] = file.ReadString("Value").Trim();
                    }
                }
            }
        }

        private static string GetValue(string key)
        {
            if (s_Values == null)
            {
                Reload();
            }
            string value;
            return s_Values.TryGetValue(key, out value) ? value : null;
        }

        private static bool GetBool(string key)
        {
            string value = GetValue(key);
            return value == "1" || value == "true";
        }

        private static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(key), out value) ? value : defaultValue;
        }
    }
}
