/*
 * Loads and releases extension shaders through one static AssetLoader. InitShaderExtendLoader sets
 * it up once with all five roots and the shader extension, and LoadShader steps its load to the
 * end, yielding null per step.
 */
namespace LoveDance.Client.Loader
{
    using LoveDance.Client.Common;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;

    public class ShaderExtendLoader
    {
        private static AssetLoader m_AssetLoader = new AssetLoader();
        private static string m_assetNetDir = string.Empty;

        /// <summary>
        /// Joins the network root, the name, a dot and the lower-cased Shader type name.
        /// </summary>
        private static string GetShaderResPath(string strName)
        {
            return (m_assetNetDir + strName + "." + AssetBundleType.Shader.ToString().ToLower());
        }

        public static void InitShaderExtendLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string assetNetDir)
        {
            m_assetNetDir = assetNetDir;
            m_AssetLoader.InitLoader("ShaderExtendLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, "." + AssetBundleType.Shader.ToString().ToLower());
        }

        public static IEnumerator LoadShader(string shaderName)
        {
            // Shaders are loaded with the resident flag set to false.
            IEnumerator itor = m_AssetLoader.LoadAssetSync(shaderName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void UnLoad(string shaderName)
        {
            m_AssetLoader.ReleaseAsset(shaderName, null);
        }
    }
}
