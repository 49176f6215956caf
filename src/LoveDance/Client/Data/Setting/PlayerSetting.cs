using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Data.Setting
{
    /// <summary>
    /// The player's own settings, kept on this device (PlayerPrefs), and the settings the server
    /// keeps for the role (m_SomePlayerSetting, by GameSettingType).
    /// </summary>
    public static class PlayerSetting
    {
        private const string KEY_PREFIX = "PlayerSetting_";

        /// <summary>
        /// Value by GameSettingType, as the server sent them (0 off).
        /// </summary>
        public static Dictionary<byte, byte> m_SomePlayerSetting = new Dictionary<byte, byte>();


        /// <summary>
        /// Cloth effects of other players hidden in a match.
        /// </summary>
        public static bool HideEffect
        {
            get { return GetBool("HideEffect", false); }
            set { SetBool("HideEffect", value); }
        }

        public static bool FixedCamera
        {
            get { return GetBool("FixedCamera", false); }
            set { SetBool("FixedCamera", value); }
        }

        public static bool EmptyScene
        {
            get { return GetBool("EmptyScene", false); }
            set { SetBool("EmptyScene", value); }
        }

        public static bool HidePetEmotion
        {
            get { return GetBool("HidePetEmotion", false); }
            set { SetBool("HidePetEmotion", value); }
        }

        public static bool GuideRadio
        {
            get { return GetBool("GuideRadio", true); }
            set { SetBool("GuideRadio", value); }
        }

        public static bool ShowFriends
        {
            get { return GetBool("ShowFriends", true); }
            set { SetBool("ShowFriends", value); }
        }

        public static bool ShowStrangers
        {
            get { return GetBool("ShowStrangers", true); }
            set { SetBool("ShowStrangers", value); }
        }

        public static bool ShowMen
        {
            get { return GetBool("ShowMen", true); }
            set { SetBool("ShowMen", value); }
        }

        public static bool ShowWomen
        {
            get { return GetBool("ShowWomen", true); }
            set { SetBool("ShowWomen", value); }
        }

        /// <summary>
        /// Whether the login window remembers the account (kept in ConfDir/AccountSetting).
        /// </summary>
        public static bool RemeberPwd
        {
            get { return GetBool("RemeberPwd", false); }
            set { SetBool("RemeberPwd", value); }
        }

        public static bool ShowWorldMapSpecialEffect
        {
            get { return GetBool("ShowWorldMapSpecialEffect", true); }
            set { SetBool("ShowWorldMapSpecialEffect", value); }
        }

        /// <summary>
        /// The room shows its music guide once, until the player has seen it.
        /// </summary>
        public static bool MusicGuide
        {
            get { return GetBool("MusicGuide", true); }
            set { SetBool("MusicGuide", value); }
        }

        public static bool MoneyFirst
        {
            get { return GetBool("MoneyFirst", false); }
            set { SetBool("MoneyFirst", value); }
        }

        public static bool OpenWorldMapGyro
        {
            get { return GetBool("OpenWorldMapGyro", false); }
            set { SetBool("OpenWorldMapGyro", value); }
        }

        /// <summary>
        /// The server of the last login.
        /// </summary>
        public static int LastServerID
        {
            get { return PlayerPrefs.GetInt(KEY_PREFIX + "LastServerID", 0); }
            set { PlayerPrefs.SetInt(KEY_PREFIX + "LastServerID", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// One of the SystemSetting cloth effect levels.
        /// </summary>
        public static int ClothEffectLevel
        {
            get { return PlayerPrefs.GetInt(KEY_PREFIX + "ClothEffectLevel", 1); }
            set { PlayerPrefs.SetInt(KEY_PREFIX + "ClothEffectLevel", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Rounds in a row before the rhythm mode adds an adjust point.
        /// </summary>
        public static int RhythmMode_AdjustRound
        {
            get { return PlayerPrefs.GetInt(KEY_PREFIX + "RhythmMode_AdjustRound", 2); }
            set { PlayerPrefs.SetInt(KEY_PREFIX + "RhythmMode_AdjustRound", value); PlayerPrefs.Save(); }
        }

        private static bool GetBool(string name, bool defaultValue)
        {
            return PlayerPrefs.GetInt(KEY_PREFIX + name, defaultValue ? 1 : 0) != 0;
        }

        private static void SetBool(string name, bool value)
        {
            PlayerPrefs.SetInt(KEY_PREFIX + name, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
