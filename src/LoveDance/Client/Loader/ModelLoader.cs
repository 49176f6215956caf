using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads a whole model part (a ".clh" bundle under its child path), such as a wing, to hang on
    /// a bone. CheckReady drives the load; poll it until it returns true.
    /// </summary>
    public class ModelLoader
    {
        private static AssetLoader s_Loader = null;

        private string m_AssetName;
        private IEnumerator m_Loading;

        private static AssetLoader Assets
        {
            get
            {
                if (s_Loader == null)
                {
                    s_Loader = SkinnLoader.NewPartLoader("PetModelLoader");
                }
                return s_Loader;
            }
        }

        public static ModelLoader GetModelLoader(string resName, string childPath)
        {
            ModelLoader loader = new ModelLoader();
            loader.m_AssetName = childPath + Path.GetFileNameWithoutExtension(resName);
            loader.m_Loading = Assets.LoadAssetSync(loader.m_AssetName, false);
            return loader;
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
        /// A new instance of the model: [0] the instance (a blank object when the bundle failed),
        /// [1] its particle systems with their durations.
        /// </summary>
        public object[] TotalModel
        {
            get
            {
                GameObject asset = Assets.GetMainAsset(m_AssetName) as GameObject;
                GameObject instance = asset != null ? (GameObject)Object.Instantiate(asset) : new GameObject(Path.GetFileName(m_AssetName));
                Dictionary<ParticleSystem, float> particles = new Dictionary<ParticleSystem, float>();
                foreach (ParticleSystem ps in instance.GetComponentsInChildren<ParticleSystem>(true))
                {
                    particles[ps] = ps.duration;
                }
                return new object[] { instance, particles };
            }
        }

        public void Release()
        {
            Assets.ReleaseAsset(m_AssetName, null);
        }
    }
}
