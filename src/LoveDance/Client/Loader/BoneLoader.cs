using System.Collections;

using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads pet skeletons ("Pet/Bone/NAME.clh"); each load is one user, released by ReleasePetBone.
    /// </summary>
    public static class BoneLoader
    {
        private const string BONE_DIR = "Pet/Bone/";
        private static AssetLoader s_Loader = null;
        private static GameObject s_BlankBone = null;

        private static AssetLoader Assets
        {
            get
            {
                if (s_Loader == null)
                {
                    s_Loader = SkinnLoader.NewPartLoader("PetBoneLoader");
                }
                return s_Loader;
            }
        }

        public static IEnumerator LoadPetBone(string boneName)
        {
            return Assets.LoadAssetSync(BONE_DIR + boneName, false);
        }

        /// <summary>
        /// The loaded skeleton; a blank one when it failed to load, so the pet still has a body.
        /// </summary>
        public static Object GetPetBone(string boneName)
        {
            Object bone = Assets.GetMainAsset(BONE_DIR + boneName);
            if (bone == null)
            {
                if (s_BlankBone == null)
                {
                    s_BlankBone = new GameObject("BlankPetBone");
                    s_BlankBone.AddComponent<PetBone>();
                    s_BlankBone.SetActive(false);
                    Object.DontDestroyOnLoad(s_BlankBone);
                }
                return s_BlankBone;
            }
            return bone;
        }

        public static void ReleasePetBone(string boneName)
        {
            Assets.ReleaseAsset(BONE_DIR + boneName, null);
        }
    }
}
