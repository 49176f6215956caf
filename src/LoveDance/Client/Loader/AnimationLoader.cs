/*
 * Loads and releases animation clips through one shared AssetLoader, grouping them into named sets
 * so that a scene can load its clips together and release them together. LoadSet steps the
 * loader's enumerator for each clip, yielding one frame per step. It records the set in s_Sets
 * only once every clip is in, and ClearSet removes that record and releases each clip. The
 * AniExist flags just test s_Sets, so each one turns true only after its set has finished loading.
 * InitAnimationLoader must run first, because it gives the loader its folders and supplies the
 * data folders the guide's table is read from.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Logic;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// The players' animation clips, one bundle per clip (Animation/&lt;clip name&gt;.ani; a name may
    /// hold a folder, as the studio's "StudioSingleBoy/" + action). Each scene loads the set of clips
    /// its styles play (Load...SceneAnimation, its ...AniExist flag set once loaded) and lets it go
    /// when it is left (Clear...SceneAnimation); single clips are loaded and released one by one.
    /// A clip loaded by several sets or callers stays until the last lets it go.
    /// The guide's dance is the table Data/GuideDance.txt (columns Name, Motion, Speed), in order.
    /// </summary>
    public static class AnimationLoader
    {
        public const string StandWorldBoy = "StandWorldBoy";
        public const string StandWorldGirl = "StandWorldGirl";
        public const string DressBoy = "DressBoy";
        public const string DressGirl = "DressGirl";
        public const string DressBehind = "DressBehind";
        public const string WalkBoy = "WalkBoy";
        public const string WalkGirl = "WalkGirl";
        public const string StandRoomBoy_A = "StandRoomBoy_A";
        public const string StandRoomBoy_B = "StandRoomBoy_B";
        public const string StandRoomBoy_C = "StandRoomBoy_C";
        public const string StandRoomBoy_D = "StandRoomBoy_D";
        public const string StandRoomGirl_A = "StandRoomGirl_A";
        public const string StandRoomGirl_B = "StandRoomGirl_B";
        public const string StandRoomGirl_C = "StandRoomGirl_C";
        public const string StandRoomGirl_D = "StandRoomGirl_D";
        public const string VIP_STAND_BOY_01 = "VIP_STAND_BOY_01";
        public const string VIP_STAND_BOY_02 = "VIP_STAND_BOY_02";
        public const string VIP_STAND_BOY_03 = "VIP_STAND_BOY_03";
        public const string VIP_STAND_GIRL_01 = "VIP_STAND_GIRL_01";
        public const string VIP_STAND_GIRL_02 = "VIP_STAND_GIRL_02";
        public const string VIP_STAND_GIRL_03 = "VIP_STAND_GIRL_03";
        public const string HelloBoy = "HelloBoy";
        public const string HelloGirl = "HelloGirl";
        public const string MissBoy = "MissBoy";
        public const string MissGirl = "MissGirl";
        public const string StartDance = "StartDance";
        public const string HandbookPoseBoy = "HandbookPoseBoy";
        public const string HandbookPoseGirl = "HandbookPoseGirl";

        // folders of the studio's actions, put before the action's name
        public const string StudioSingleBoy = "StudioSingleBoy/";
        public const string StudioSingleGirl = "StudioSingleGirl/";
        public const string StudioMultiBoy = "StudioMultiBoy/";
        public const string StudioMultiGirl = "StudioMultiGirl/";

        private const string WORLD = "World";
        private const string ROOM = "Room";
        private const string STAGE = "Stage";
        private const string GUIDE = "Guide";
        private const string WEDDING_OUT = "WeddingOut";
        private const string CEREMONY_OUT = "CeremonyOut";
        private const string STUDIO = "Studio";
        private const string STUDIO_ACTION = "StudioAction";
        private const string HANDBOOK = "Handbook";

        /// <summary>
        /// The states of the guide's dance, in the order they are played.
        /// </summary>
        public static readonly List<string> DanceAniSequence = new List<string>();

        /// <summary>
        /// The guide's dance states by name.
        /// </summary>
        public static readonly Dictionary<string, AniState> s_AniStates = new Dictionary<string, AniState>();

        /// <summary>
        /// One loader serves every set and every single clip, so sets and single clips draw on the
        /// same clips by name.
        /// </summary>
        private static readonly AssetLoader s_ClipLoader = new AssetLoader();

        /// <summary>
        /// The clips each loaded set holds (a set is there once it has loaded).
        /// </summary>
        private static readonly Dictionary<string, List<string>> s_Sets = new Dictionary<string, List<string>>();

        private static string s_DataDir = string.Empty;
        private static string s_InDataDir = string.Empty;

        public static void InitAnimationLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string dataDir, string inDataDir)
        {
            // The loader adds the .ani extension to every clip name. The folder arguments are
            // passed in the order InitLoader takes them, which differs from this method's own
            // parameter order.
            s_ClipLoader.InitLoader("AnimationLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".ani");
            s_DataDir = dataDir;
            s_InDataDir = inDataDir;
        }

        public static bool WorldAniExist
        {
            get { return s_Sets.ContainsKey(WORLD); }
        }

        public static bool RoomAniExist
        {
            get { return s_Sets.ContainsKey(ROOM); }
        }

        public static bool GuideAniExist
        {
            get { return s_Sets.ContainsKey(GUIDE); }
        }

        public static bool WeddingAniExist
        {
            get { return s_Sets.ContainsKey(WEDDING_OUT); }
        }

        public static bool CeremonyAniExist
        {
            get { return s_Sets.ContainsKey(CEREMONY_OUT); }
        }

        public static bool StudioAniExist
        {
            get { return s_Sets.ContainsKey(STUDIO); }
        }

        public static bool HandbookAniExist
        {
            get { return s_Sets.ContainsKey(HANDBOOK); }
        }

        /// <summary>
        /// The loaded clip of that name; null when it is not loaded.
        /// </summary>
        public static AnimationClip GetAnimationClip(string clipName)
        {
            // The as cast also yields null when the name resolves to an asset that is not an
            // AnimationClip.
            return s_ClipLoader.GetAsset(clipName, typeof(AnimationClip)) as AnimationClip;
        }

        public static IEnumerator LoadSingleAnimation(string clipName)
        {
            // A clip loaded here belongs to no set: it changes no AniExist flag and ClearSet never
            // releases it, so each load needs a ReleaseSignleAnimation with the same name.
            IEnumerator itor = s_ClipLoader.LoadAssetSync(clipName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void ReleaseSignleAnimation(string clipName)
        {
            s_ClipLoader.ReleaseAsset(clipName, null);
        }

        /// <summary>
        /// The world's clips, kept from the first load of the game's data on.
        /// </summary>
        public static IEnumerator LoadWorldSceneAnimation()
        {
            // Set loaders like this one build the name list at once but load nothing until the
            // returned enumerator is stepped, for example by a coroutine.
            return LoadSet(WORLD, new List<string> { StandWorldBoy, StandWorldGirl, DressBoy, DressGirl, DressBehind });
        }

        public static IEnumerator LoadRoomSceneAnimation()
        {
            return LoadSet(ROOM, new List<string> {
                StandRoomBoy_A, StandRoomBoy_B, StandRoomBoy_C, StandRoomBoy_D,
                StandRoomGirl_A, StandRoomGirl_B, StandRoomGirl_C, StandRoomGirl_D,
                VIP_STAND_BOY_01, VIP_STAND_BOY_02, VIP_STAND_BOY_03,
                VIP_STAND_GIRL_01, VIP_STAND_GIRL_02, VIP_STAND_GIRL_03,
                HelloBoy, HelloGirl });
        }

        public static void ClearRoomSceneAnimation()
        {
            ClearSet(ROOM);
        }

        public static void ClearStageSceneAnimation()
        {
            ClearSet(STAGE);
        }

        /// <summary>
        /// The guide's clips and its dance (the table GuideDance.txt).
        /// </summary>
        public static IEnumerator LoadGuideSceneAnimation()
        {
            TxtLoader txtLoader = new TxtLoader(s_DataDir, "file://" + s_DataDir, s_InDataDir, "file://" + s_InDataDir, "Data/", "GuideDance.txt");
            IEnumerator itor = txtLoader.LoadTxtConfig();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Both dance tables are emptied after the file is read and before they are refilled,
            // so a second call rebuilds them instead of listing every row twice.
            DanceAniSequence.Clear();
            s_AniStates.Clear();
            // These base clips always load with the guide's set, and each distinct Motion from the
            // table is added to them. Example: rows (A, StartDance, 1) and (B, Spin, 1.5) give the
            // sequence A, B and a clip list of the five base names plus Spin, since StartDance is
            // already there.
            List<string> clips = new List<string> { StartDance, HelloBoy, HelloGirl, MissBoy, MissGirl };
            // When the table could not be read, the dance stays empty and only the base clips
            // load.
            if (txtLoader.TxtBytes != null)
            {
                using (XQFileStream file = new XQFileStream(new MemoryStream(txtLoader.TxtBytes)))
                {
                    while (file.ReadRow())
                    {
                        AniState state = new AniState(file.ReadString("Name").Trim(), file.ReadString("Motion").Trim(), file.ReadFloat("Speed"));
                        DanceAniSequence.Add(state.Name);
                        // Indexing instead of Add lets a repeated Name overwrite the earlier
                        // state, while the sequence still lists that name twice.
                        s_AniStates[state.Name] = state;
                        if (!clips.Contains(state.Motion))
                        {
                            clips.Add(state.Motion);
                        }
                    }
                }
            }
            // The table's bytes are no longer needed once parsed, so the text loader is released
            // before the clips load.
            txtLoader.ReleaseTxtLoader();
            // If the guide set is already recorded, LoadSet ends at once and no clip loads twice,
            // although the dance tables above were still rebuilt.
            itor = LoadSet(GUIDE, clips);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void ClearGuideSceneAnimation()
        {
            ClearSet(GUIDE);
            DanceAniSequence.Clear();
            s_AniStates.Clear();
        }

        public static IEnumerator LoadWeddingOutSceneAnimation()
        {
            // The wedding and ceremony sets name the same clips, but each set is recorded and
            // cleared on its own.
            return LoadSet(WEDDING_OUT, new List<string> { StandRoomBoy_A, StandRoomGirl_A, WalkBoy, WalkGirl });
        }

        public static void ClearWeddingOutSceneAnimation()
        {
            ClearSet(WEDDING_OUT);
        }

        public static IEnumerator LoadCeremonyOutSceneAnimation()
        {
            return LoadSet(CEREMONY_OUT, new List<string> { StandRoomBoy_A, StandRoomGirl_A, WalkBoy, WalkGirl });
        }

        public static void ClearCeremonyOutSceneAnimation()
        {
            ClearSet(CEREMONY_OUT);
        }

        public static IEnumerator LoadStudioSceneAnimation()
        {
            return LoadSet(STUDIO, new List<string> { StandRoomBoy_A, StandRoomGirl_A, HelloBoy, HelloGirl });
        }

        /// <summary>
        /// The studio's solo actions of the player's sex; they replace the actions loaded before.
        /// </summary>
        public static IEnumerator LoadStudioSceneSingleAnimation(List<string> actionNames, bool isBoy)
        {
            List<string> clips = new List<string>();
            for (int i = 0; i < actionNames.Count; ++i)
            {
                // Example: the action Wave for a boy becomes the clip name StudioSingleBoy/Wave.
                clips.Add((isBoy ? StudioSingleBoy : StudioSingleGirl) + actionNames[i]);
            }
            // This method is not an iterator, so the old actions are released as soon as it is
            // called, before the caller steps the new load. Clearing first also keeps LoadSet from
            // skipping a set name that is already recorded. Solo and group actions share this set
            // name, so each replaces the other.
            ClearSet(STUDIO_ACTION);
            return LoadSet(STUDIO_ACTION, clips);
        }

        /// <summary>
        /// The studio's group actions (names with their folder); they replace the actions loaded
        /// before.
        /// </summary>
        public static IEnumerator LoadStudioSceneGroupAnimation(List<string> clipNames)
        {
            ClearSet(STUDIO_ACTION);
            // The caller's list is copied because LoadSet stores the list it receives and ClearSet
            // later releases whatever that stored list holds; the copy keeps later changes by the
            // caller out of it.
            return LoadSet(STUDIO_ACTION, new List<string>(clipNames));
        }

        public static void ClearStudioSceneAnimation()
        {
            ClearSet(STUDIO_ACTION);
            // Both the action set and the base studio set are released, so leaving the studio
            // needs only this one call.
            ClearSet(STUDIO);
        }

        public static IEnumerator LoadHandbookPoseAnimation(bool isBoy)
        {
            // Clearing first means a switch between the boy and girl pose loads the other clip,
            // instead of being skipped because the set already exists.
            ClearSet(HANDBOOK);
            return LoadSet(HANDBOOK, new List<string> { isBoy ? HandbookPoseBoy : HandbookPoseGirl });
        }

        public static void ClearHandbookPoseAnimation()
        {
            ClearSet(HANDBOOK);
        }

        private static IEnumerator LoadSet(string setName, List<string> clipNames)
        {
            // A recorded set is never loaded again, so a caller that wants new clips under the
            // same set name must clear it first.
            if (s_Sets.ContainsKey(setName))
            {
                yield break;
            }
            for (int i = 0; i < clipNames.Count; ++i)
            {
                IEnumerator itor = s_ClipLoader.LoadAssetSync(clipNames[i], false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // The set is recorded only after its last clip has loaded, so its AniExist flag stays
            // false while loading, and ClearSet acts only on sets recorded here.
            s_Sets[setName] = clipNames;
        }

        private static void ClearSet(string setName)
        {
            List<string> clipNames;
            if (s_Sets.TryGetValue(setName, out clipNames))
            {
                // The record is removed before the releases, so the set counts as gone and can be
                // loaded again; clearing a set that is not recorded does nothing.
                s_Sets.Remove(setName);
                for (int i = 0; i < clipNames.Count; ++i)
                {
                    s_ClipLoader.ReleaseAsset(clipNames[i], null);
                }
            }
        }
    }
}
