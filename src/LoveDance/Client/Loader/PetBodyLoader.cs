/*
 * Builds one pet clothing part from two sub-loaders: a SkinnLoader for skinned-mesh pieces and a
 * ModelLoader for an extra model, both made for the same resource name and child path. CheckReady
 * creates them on its first call and reports whether both are ready. It must have been called
 * before the getters, which read the loaded objects and their particle-effect maps. Release
 * destroys the pieces, restores saved materials for some cloth types and releases both
 * sub-loaders.
 */
using System.Collections.Generic;

using LoveDance.Client.Common;

using UnityEngine;

namespace LoveDance.Client.Loader
{
    public class PetBodyLoader
    {
        List<GameObject> m_SMRs;
        List<Material[]> m_materials;
        Dictionary<ParticleSystem, float> m_clothParticleEffect;
        Dictionary<ParticleSystem, float> m_extraParticleEffect;
        SkinnLoader m_SkinLoader;
        ModelLoader m_ModelLoader;
        string m_ResuceName;
        PetCloth_Type m_ColthType = PetCloth_Type.Begin;
        PetCloth_Type[] m_ExcludeTypes;
        string m_ChildPath = string.Empty;

        /// <summary>
        /// Private, so instances are made through GetPetBodyLoader.
        /// </summary>
        private PetBodyLoader(string strFileName, PetCloth_Type Type, PetCloth_Type[] excludeTypes, string childPath) 
        {
            m_ResuceName = strFileName;
            m_ColthType = Type;
            m_ExcludeTypes = excludeTypes;
            m_ChildPath = childPath;
        }

        public PetCloth_Type[] ExcludeTypes 
        { 
            get { return m_ExcludeTypes; } 
        }

        public string ResuceName { get { return m_ResuceName; } }

        public PetCloth_Type ClothType
        {
            set { m_ColthType = value; }
            get { return m_ColthType; }
        }

        public static PetBodyLoader GetPetBodyLoader(string strFileName, PetCloth_Type Type, PetCloth_Type[] excludeTypes, string childPath)
        {
            PetBodyLoader petbodyLoader = new PetBodyLoader(strFileName, Type, excludeTypes,  childPath);
            return petbodyLoader;
        }

        public bool CheckReady()
        {
            if (m_SkinLoader == null)
            {
                m_SkinLoader = SkinnLoader.GetkinnedMeshRendererLoader(m_ResuceName, m_ChildPath);
            }
            if (m_ModelLoader == null)
            {
                m_ModelLoader = ModelLoader.GetModelLoader(m_ResuceName, m_ChildPath);
            }
            // Readiness is detected by polling this, and both sub-loaders are reused once they
            // have been created.
            return m_SkinLoader.CheckReady() && m_ModelLoader.CheckReady();
        }

        public List<GameObject> GetMainGameObject
        {
            get
            {
                // The skin loader is read only once, and later calls return the cached list.
                // value[0] holds the GameObjects and value[1] holds the particle-effect map with
                // float values.
                if (m_SMRs == null && m_SkinLoader != null)
                {
                    object[] value = m_SkinLoader.GetMainGameObject;
                    m_SMRs = (List<GameObject>)value[0];
                    // For Suit, Leg and Feet the original shared materials are recorded, so
                    // Release can put them back before destroying each object.
                    if (m_ColthType == PetCloth_Type.Suit || m_ColthType == PetCloth_Type.Leg || m_ColthType == PetCloth_Type.Feet)
                    {
                        m_materials = new List<Material[]>();
                        for (int index = 0; index < m_SMRs.Count; ++index)
                        {
                            if (m_SMRs[index].renderer != null)
                            {
                                m_materials.Add(m_SMRs[index].renderer.sharedMaterials);
                            }
                        }
                    }
                    m_clothParticleEffect = (Dictionary<ParticleSystem, float>)value[1];
                }
                return m_SMRs;
            }
        }

        /// <summary>
        /// Stays null until GetMainGameObject has read the skin loader.
        /// </summary>
        public Dictionary<ParticleSystem, float> GetClothParticleEffect
        {
            get
            {
                return m_clothParticleEffect;
            }
        }

        public List<object> GetBoneNames
        {
            get
            {
                if (m_SkinLoader != null && m_SkinLoader != null)
                {
                    return m_SkinLoader.BoneNames;
                }

                return null;
            }
        }

        /// <summary>
        /// Throws if CheckReady has not yet created the model loader. Each access re-reads
        /// TotalModel and replaces the extra particle-effect map, so GetExtraParticleEffect
        /// reflects the latest read.
        /// </summary>
        public GameObject GetExtraGameObject
        {
            get
            {
                object[] value = m_ModelLoader.TotalModel;
                GameObject mRes = (GameObject)value[0];
                m_extraParticleEffect = (Dictionary<ParticleSystem, float>)value[1];
                return mRes;
            }
        }

        public Dictionary<ParticleSystem, float> GetExtraParticleEffect
        {
            get
            {
                return m_extraParticleEffect;
            }
        }

        public void Release()
        {
            m_clothParticleEffect = null;
            m_extraParticleEffect = null;
            if (m_SMRs != null)
            {
                // Materials are restored by index, relying on m_materials lining up with m_SMRs as
                // they were recorded in GetMainGameObject.
                if (m_ColthType == PetCloth_Type.Suit || m_ColthType == PetCloth_Type.Leg || m_ColthType == PetCloth_Type.Feet)
                {
                    for (int index = 0; index < m_SMRs.Count; ++index)
                    {
                        if (m_SMRs[index].renderer != null)
                        {
                            m_SMRs[index].renderer.sharedMaterials = m_materials[index];
                        }
                        GameObject.Destroy(m_SMRs[index]);
                    }
                }
                else
                {
                    foreach (GameObject mRes in m_SMRs)
                    {
                        GameObject.Destroy(mRes);
                    }
                }
                // The list is emptied but kept, so a call to GetMainGameObject after Release
                // returns this empty list instead of reading the skin loader again.
                m_SMRs.Clear();
                if (m_materials != null)
                {
                    m_materials.Clear();
                }
            }
            // Setting the sub-loaders to null lets a later CheckReady create new ones.
            if (m_SkinLoader != null)
            {
                m_SkinLoader.Release();
                m_SkinLoader = null;
            }
            if (m_ModelLoader != null)
            {
                m_ModelLoader.Release();
                m_ModelLoader = null;
            }
        }
    }
}
