using UnityEngine;

namespace LoveDance.Client.Common
{
    /// <summary>
    /// Fixed values of the client.
    /// </summary>
    public static class CommonDef
    {
        /// <summary>
        /// Where a pet stands, relative to its owner.
        /// </summary>
        public static readonly Vector3 PET_POSITION_OFFSET = new Vector3(0.6f, 0f, -0.3f);

        /// <summary>
        /// The resource configs the download control fetches from the resource server at start.
        /// </summary>
        public static readonly string[] SD_ASSETBUNDLECONFIGS = new string[] { "AssetBundleConfig.txt" };

        /// <summary>
        /// Vertical sync while a scene idles (one frame per screen refresh).
        /// </summary>
        public const int GAMESETTING_IDLE_VSYNC = 1;

        // team flag sprites of the room's team select
        public const string SPRITE_FLAG_FREE = "flag_free";
        public const string SPRITE_FLAG_RED = "flag_red";
        public const string SPRITE_FLAG_BLUE = "flag_blue";
        public const string SPRITE_FLAG_DISABLED = "flag_disabled";

        // prefabs shown on demand by the DynamicPrefabMgrBase managers
        public const string LOGINUI_PREFAB_RES = "LoginUI";
        public const string TOAST_TIPS_PREFAB_RES = "ToastTips";
        public const string GUIDEARROW_PREFAB_RES = "GuideArrow";
        public const string FUNCTIONGUIDE_PREFAB_RES = "FunctionGuide";
        public const string LEVELUP_PREFAB_RES = "LevelUp";
    }
}
