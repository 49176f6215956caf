using System.Collections;
using System.Collections.Generic;
using System.IO;

using LoveDance.Client.Common;

using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads a skinned part (a ".clh" bundle under its child path) and gives its skinned objects
    /// with the bone names of each. CheckReady drives the load; poll it until it returns true.
    /// </summary>
    public class SkinnLoader
    {
        private static AssetLoader s_Loader = null;

        private string m_AssetName;
        private IEnumerator m_Loading;
        private List<object> m_BoneNames = null;

        public static SkinnLoader GetkinnedMeshRendererLoader(string resName, string childPath)
        {
            SkinnLoader loader = new SkinnLoader();
            loader.m_AssetName = childPath + Path.GetFileNameWithoutExtension(resName);
            loader.m_Loading = Assets.LoadAssetSync(loader.m_AssetName, false);
            return loader;
        }

        /// <summary>
        /// The loader of the pet part bundles, rooted at the resource folders.
        /// </summary>
        internal static AssetLoader NewPartLoader(string loaderName)
        {
            AssetLoader loader = new AssetLoader();
            loader.InitLoader(loaderName, "file://" + CommonValue.StorageDir, CommonValue.StorageDir, "file://" + CommonValue.InAssetDir, CommonValue.InAssetDir, string.Empty, ".clh");
            return loader;
        }

        private static AssetLoader Assets
        {
            get
            {
                if (s_Loader == null)
                {
                    s_Loader = NewPartLoader("PetSkinLoader");
                }
                return s_Loader;
            }
        }

        public bool CheckReady()
        {
            if (m_Loading != null && m_Loading.MoveNext())
            {
                return false;
            }
            m_Loading = null;
            return true;
        }

        /// <summary>
        /// A new instance of the part: [0] its objects with a skinned renderer (the root when it
        /// has none), [1] its particle systems with their durations. Sets BoneNames.
        /// </summary>
        public object[] GetMainGameObject
        {
            get
            {
                List<GameObject> objects = new List<GameObject>();
                Dictionary<ParticleSystem, float> particles = new Dictionary<ParticleSystem, float>();
                m_BoneNames = new List<object>();
                GameObject asset = Assets.GetMainAsset(m_AssetName) as GameObject;
                if (asset != null)
                {
                    GameObject instance = (GameObject)Object.Instantiate(asset);
                    foreach (SkinnedMeshRenderer smr in instance.GetComponentsInChildren<SkinnedMeshRenderer>(true))
                    {
                        objects.Add(smr.gameObject);
                        StringHolder holder = new StringHolder();
                        Transform[] bones = smr.bones;
                        holder.content = new string[bones.Length];
                        for (int i = 0; i < bones.Length; i++)
                        {
                            holder.content[i] = bones[i] != null ? bones[i].name : string.Empty;
                        }
                        m_BoneNames.Add(holder);
                    }
                    if (objects.Count == 0)
                    {
                        objects.Add(instance);
                    }
                    foreach (ParticleSystem ps in instance.GetComponentsInChildren<ParticleSystem>(true))
                    {
                        particles[ps] = ps.duration;
                    }
                }
                return new object[] { objects, particles };
            }
        }

        public List<object> BoneNames
        {
            get { return m_BoneNames; }
        }

        public void Release()
        {
            Assets.ReleaseAsset(m_AssetName, null);
            m_BoneNames = null;
        }
    }
}
