/*
 * Loads the client's startup resources in stages. InitGameLoader runs first and at once, because
 * the coroutines after it use the loaders it configures. The caller then drives LoadUIResource,
 * LoadCommonUI and LoadClientResource through MoveNext. Each wait loop passes up one null per step
 * of the loader beneath it and drops whatever that loader yielded, so the caller only sees frames
 * go by. Two static flags and two kept instances are the shared state that makes a finished stage
 * return immediately when called again. LoadClientResource runs the two earlier coroutines itself,
 * so it also works when called on its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using UnityEngine;

namespace LoveDance.Client.Logic.Ress
{
    /// <summary>
    /// What the client loads, and when. Every folder has a downloaded copy under
    /// CommonValue.StorageDir, read first, and the copy shipped under CommonValue.InAssetDir (res/);
    /// the same path under the resource server is what WWWDownLoader fetches:
    /// UI/ (window and prefab views, .view), UI/Texture/, UI/Atlas/, Extra/, Effect/, Icon/, Shader/,
    /// PetEgg/, Animation/ and Data/ (the static tables).
    /// InitGameLoader points the loaders at those folders and puts up the HUD that must be there
    /// from the start (the Resources view UI/UIExtra: tips box, switching screen, loading mask);
    /// LoadUIResource loads the tables the login needs (AlreadyInitRequiredRes), LoadCommonUI the
    /// shared widgets (the view UI/CommonUI), LoadClientResource the rest of the tables
    /// and the world's animations (IsInitRemainRes).
    /// </summary>
    public static class ClientResourcesMgr
    {
        /// <summary>
        /// A path under a Resources folder, read with Resources.Load, so it always comes from the
        /// build and the downloaded or server copies never apply to it.
        /// </summary>
        private const string UI_EXTRA_RES = "UI/UIExtra";
        /// <summary>
        /// A view name that UIWndLoader resolves under the UI/ folders given to it in
        /// InitGameLoader; it also becomes the instance's name.
        /// </summary>
        private const string COMMON_UI_RES = "CommonUI";

        /// <summary>
        /// Each flag is set only at the very end of its coroutine. A run that is abandoned partway
        /// leaves the flag false, and the next call starts again from the first file.
        /// </summary>
        private static bool s_AlreadyInitRequiredRes = false;
        private static bool s_IsInitRemainRes = false;
        /// <summary>
        /// The live instances, kept across scene loads with DontDestroyOnLoad. A non-null value is
        /// what stops a second instance from being made.
        /// </summary>
        private static GameObject s_UIExtra = null;
        private static GameObject s_CommonUI = null;

        /// <summary>
        /// The tables of the login (tips texts, loading hints, items) are loaded.
        /// </summary>
        public static bool AlreadyInitRequiredRes
        {
            get { return s_AlreadyInitRequiredRes; }
        }

        /// <summary>
        /// Every other table is loaded.
        /// </summary>
        public static bool IsInitRemainRes
        {
            get { return s_IsInitRemainRes; }
        }

        /// <summary>
        /// Must run before any of the coroutines below: LoadCommonUI loads through UIWndLoader, and
        /// the tables load from the same Data/ folders passed here.
        /// </summary>
        public static void InitGameLoader()
        {
            UIWndLoader.InitUIWndLoader(AssetDir("UI/"), AssetWWWDir("UI/"), InAssetDir("UI/"), InAssetWWWDir("UI/"), "UI/");
            UIAtlasLoader.InitUIAtlasLoader(AssetDir("UI/Atlas/"), AssetWWWDir("UI/Atlas/"), InAssetDir("UI/Atlas/"), InAssetWWWDir("UI/Atlas/"), "UI/Atlas/");
            ExtraLoader.InitExtraLoader(AssetDir("Extra/"), AssetWWWDir("Extra/"), InAssetDir("Extra/"), InAssetWWWDir("Extra/"), "Extra/");
            EffectLoader.InitEffectLoader(AssetDir("Effect/"), AssetWWWDir("Effect/"), InAssetDir("Effect/"), InAssetWWWDir("Effect/"), "Effect/");
            IconLoader.InitIconLoader(AssetDir("Icon/"), AssetWWWDir("Icon/"), InAssetDir("Icon/"), InAssetWWWDir("Icon/"), "Icon/");
            ShaderExtendLoader.InitShaderExtendLoader(AssetDir("Shader/"), AssetWWWDir("Shader/"), InAssetDir("Shader/"), InAssetWWWDir("Shader/"), "Shader/");
            PetEggLoader.InitPetEggLoader(AssetDir("PetEgg/"), AssetWWWDir("PetEgg/"), InAssetDir("PetEgg/"), InAssetWWWDir("PetEgg/"), "PetEgg/");
            // PetLoader takes an extra string.Empty argument just before its relative path.
            PetLoader.InitPetLoader(AssetDir("Pet/"), AssetWWWDir("Pet/"), InAssetDir("Pet/"), InAssetWWWDir("Pet/"), string.Empty, "Pet/");
            PhotoLoader.InitPhotoLoader(CommonValue.ImageDir, "file://" + CommonValue.ImageDir);
            AnimationLoader.InitAnimationLoader(AssetDir("Animation/"), AssetWWWDir("Animation/"), InAssetDir("Animation/"), InAssetWWWDir("Animation/"), "Animation/", AssetDir("Data/"), InAssetDir("Data/"));

            // A repeated call does not create a second HUD. If the prefab is missing, the error is
            // logged, the loaders above are still set, and a later call tries the load again.
            if (s_UIExtra == null)
            {
                GameObject prefab = Resources.Load(UI_EXTRA_RES, typeof(GameObject)) as GameObject;
                if (prefab != null)
                {
                    // Renaming the instance to the prefab's name removes the "(Clone)" suffix that
                    // Instantiate adds.
                    s_UIExtra = (GameObject)Object.Instantiate(prefab);
                    s_UIExtra.name = prefab.name;
                    Object.DontDestroyOnLoad(s_UIExtra);
                }
                else
                {
                    Debug.LogError("ClientResourcesMgr: no view " + UI_EXTRA_RES);
                }
            }
        }

        /// <summary>
        /// Loads the tables the login screens and the login's answer need (once).
        /// </summary>
        public static IEnumerator LoadUIResource()
        {
            // The flag is set only after all three tables are read, so a run that stopped partway
            // starts over from SystemTips.txt.
            if (s_AlreadyInitRequiredRes)
            {
                yield break;
            }
            // Each table gets the four Data/ locations, the server-relative folder and its file
            // name. The tables are read one after another in this order.
            IEnumerator itor = new SystemTipsLoader().Load(AssetDir("Data/"), AssetWWWDir("Data/"), InAssetDir("Data/"), InAssetWWWDir("Data/"), "Data/", "SystemTips.txt");
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = new LoadingTipsLoader().Load(AssetDir("Data/"), AssetWWWDir("Data/"), InAssetDir("Data/"), InAssetWWWDir("Data/"), "Data/", "LoadingTips.txt");
            while (itor.MoveNext())
            {
                yield return null;
            }
            // the items of the role that a login enters the world with are read with it
            itor = new StaticDataLoader(ItemDataMgr.ParseItemData).Load(AssetDir("Data/"), AssetWWWDir("Data/"), InAssetDir("Data/"), InAssetWWWDir("Data/"), "Data/", "ItemData.txt");
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Set here, after all three tables, which is when AlreadyInitRequiredRes becomes true.
            s_AlreadyInitRequiredRes = true;
        }

        /// <summary>
        /// Creates the shared widgets (CommonUI: atlases, titles, chat bubbles) once; they are kept
        /// across level loads.
        /// </summary>
        public static IEnumerator LoadCommonUI()
        {
            // A failed load leaves s_CommonUI null, so the next call tries again rather than
            // returning early.
            if (s_CommonUI != null)
            {
                yield break;
            }
            IEnumerator itor = UIWndLoader.LoadUIWnd(COMMON_UI_RES);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Read only after LoadUIWnd has run to its end.
            GameObject prefab = UIWndLoader.GetUIWnd(COMMON_UI_RES);
            if (prefab == null)
            {
                Debug.LogError("ClientResourcesMgr: no view " + COMMON_UI_RES);
                yield break;
            }
            // The copy is made before ReleaseUIWnd, while the loader still holds the view.
            s_CommonUI = (GameObject)Object.Instantiate(prefab);
            UIWndLoader.ReleaseUIWnd(COMMON_UI_RES);
            // Named after the view, without the "(Clone)" suffix.
            s_CommonUI.name = COMMON_UI_RES;
            Object.DontDestroyOnLoad(s_CommonUI);
        }

        /// <summary>
        /// Loads the static tables of the game (once), after the login, with the login's tables and the
        /// shared widgets where they are not loaded yet.
        /// </summary>
        public static IEnumerator LoadClientResource()
        {
            // Returns at once when the login's tables are already loaded, so this costs nothing
            // after a normal login.
            IEnumerator itor = LoadUIResource();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // a platform's login shows no own login screen, which loads them otherwise
            itor = LoadCommonUI();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // This check comes after the two sub-stages, so a shared-widget load that failed
            // earlier is still retried even once all the tables are in.
            if (s_IsInitRemainRes)
            {
                yield break;
            }
            // The tables, each read by its manager.
            foreach (KeyValuePair<System.Action<Stream>, string> table in new KeyValuePair<System.Action<Stream>, string>[]
            {
                new KeyValuePair<System.Action<Stream>, string>(VehicleMgr.ParseVehicleData, "Vehicle.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectData, "ClothEffect.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectSealData, "ClothEffectSeal.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectSuitData, "ClothEffectSuit.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.m_ClothEffectStaticDataMgr.ParseClothEffectColorData, "ClothEffectColor.txt"),
                new KeyValuePair<System.Action<Stream>, string>(ModelDataMgr.ParseModelData, "Model.txt"),
                new KeyValuePair<System.Action<Stream>, string>(RoleLevelMgr.ParseRoleLevelData, "RoleLevel.txt"),
                new KeyValuePair<System.Action<Stream>, string>(LanternMgr.ParseLanternNpcData, "LanternNpc.txt"),
                new KeyValuePair<System.Action<Stream>, string>(AchieveInfoMgr.ParseAchieveData, "Achieve.txt"),
                new KeyValuePair<System.Action<Stream>, string>(WeddingRingMgr.ParseWeddingRingData, "WeddingRing.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.ParseTuanhuiEffectData, "TuanhuiEffect.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.ParseWeddingSceneEffectData, "WeddingSceneEffect.txt"),
                new KeyValuePair<System.Action<Stream>, string>(EffectInfoMgr.ParseChatHornData, "ChatHorn.txt"),
                new KeyValuePair<System.Action<Stream>, string>(AmusementMgr.ParseAmusementSceneData, "AmusementScene.txt"),
                new KeyValuePair<System.Action<Stream>, string>(AmusementMgr.ParseAmusementPoseData, "AmusementPose.txt"),
                new KeyValuePair<System.Action<Stream>, string>(CoupleAnimationMgr.ParseCoupleAnimationData, "CoupleAnimation.txt"),
                new KeyValuePair<System.Action<Stream>, string>(HandbookInfoMgr.ParseHandbookData, "Handbook.txt"),
                new KeyValuePair<System.Action<Stream>, string>(HandbookInfoMgr.ParseHandbookTagData, "HandbookTag.txt"),
                new KeyValuePair<System.Action<Stream>, string>(StudioInfoMgr.ParseStudioThemeData, "StudioTheme.txt"),
                new KeyValuePair<System.Action<Stream>, string>(StudioInfoMgr.ParseStudioBGData, "StudioBG.txt"),
                new KeyValuePair<System.Action<Stream>, string>(StudioInfoMgr.ParseStudioGroupActionData, "StudioGroupAction.txt"),
                new KeyValuePair<System.Action<Stream>, string>(StudioInfoMgr.ParseStudioSingleActionData, "StudioSingleAction.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetQualityData, "PetQuality.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetFeedItemData, "PetFeedItem.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetUpgradeData, "PetUpgrade.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetAttributeData, "PetAttribute.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetPotentialData, "PetPotential.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetImageData, "PetImage.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetAnimationData, "PetAnimation.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetBodyPartData, "PetBodyPart.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetEggData, "PetEgg.txt"),
                new KeyValuePair<System.Action<Stream>, string>(PetMgr.ParsePetIncubatorData, "PetIncubator.txt"),
            })
            {
                // Each entry pairs a table's parse method with its file name. The loader hands
                // that method the file's stream, and the tables load one at a time in the array's
                // order, from Vehicle.txt to PetIncubator.txt.
                itor = new StaticDataLoader(table.Key).Load(AssetDir("Data/"), AssetWWWDir("Data/"), InAssetDir("Data/"), InAssetWWWDir("Data/"), "Data/", table.Value);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // The world's animations come after every table, and the chat filter and share config
            // come after them.
            itor = AnimationLoader.LoadWorldSceneAnimation();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = new CChatDenyLoader().Load(AssetDir("Data/"), AssetWWWDir("Data/"), InAssetDir("Data/"), InAssetWWWDir("Data/"), "Data/", "ChatDeny.txt");
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = new ShareContentLoader().Load(AssetDir("Data/"), AssetWWWDir("Data/"), InAssetDir("Data/"), InAssetWWWDir("Data/"), "Data/", "ShareConfig.txt");
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Reached only when every load above has run to its end.
            s_IsInitRemainRes = true;
        }

        /// <summary>
        /// Plain concatenation that inserts no separator. With StorageDir "S/", AssetDir("Data/")
        /// gives "S/Data/", but with "S" it would give "SData/", so the directory must end with a
        /// separator.
        /// </summary>
        private static string AssetDir(string child)
        {
            return CommonValue.StorageDir + child;
        }

        private static string AssetWWWDir(string child)
        {
            return "file://" + CommonValue.StorageDir + child;
        }

        private static string InAssetDir(string child)
        {
            // The shipped counterpart of AssetDir, with the same concatenation rule.
            return CommonValue.InAssetDir + child;
        }

        private static string InAssetWWWDir(string child)
        {
            return "file://" + CommonValue.InAssetDir + child;
        }
    }
}
