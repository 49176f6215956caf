using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// The bundles an asset depends on, read from the table &lt;folder&gt;&lt;asset&gt;.txt beside the
    /// asset (columns Order, Type, Name: Type an AssetBundleType name; rows of a lower Order load
    /// first).
    /// </summary>
    public class AssetBundleConfig
    {
        private readonly Dictionary<string, SortedDictionary<int, List<DependencyAsset>>> m_Configs = new Dictionary<string, SortedDictionary<int, List<DependencyAsset>>>();

        /// <summary>
        /// Reads the asset's table from the downloaded folder (assetDir), else from the one shipped
        /// (inAssetDir), or from the server's folder (netDir) when it must be updated.
        /// </summary>
        public IEnumerator LoadConfigSync(string assetDir, string inAssetDir, string netDir, string assetName)
        {
            TxtLoader txtLoader = new TxtLoader(assetDir, "file://" + assetDir, inAssetDir, "file://" + inAssetDir, netDir, assetName + ".txt");
            IEnumerator itor = txtLoader.LoadTxtConfig();
            while (itor.MoveNext())
            {
                yield return null;
            }
            SortedDictionary<int, List<DependencyAsset>> config = new SortedDictionary<int, List<DependencyAsset>>();
            if (txtLoader.TxtBytes != null)
            {
                using (XQFileStream file = new XQFileStream(new MemoryStream(txtLoader.TxtBytes)))
                {
                    while (file.ReadRow())
                    {
                        string name = file.ReadString("Name").Trim();
                        AssetBundleType type;
                        if (name.Length == 0 || !Enum.TryParse(file.ReadString("Type").Trim(), out type) || type == AssetBundleType.Max)
                        {
                            Debug.LogError("AssetBundleConfig " + assetName + ": bad row " + file.RowNumber);
                            continue;
                        }
                        int order = file.ReadInt("Order");
                        List<DependencyAsset> assets;
                        if (!config.TryGetValue(order, out assets))
                        {
                            assets = new List<DependencyAsset>();
                            config.Add(order, assets);
                        }
                        assets.Add(new DependencyAsset(type, name));
                    }
                }
            }
            txtLoader.ReleaseTxtLoader();
            m_Configs[assetName] = config;
        }

        /// <summary>
        /// The asset's dependencies by load order; empty when its table was not read or lists none.
        /// </summary>
        public SortedDictionary<int, List<DependencyAsset>> GetConfig(string assetName)
        {
            SortedDictionary<int, List<DependencyAsset>> config;
            if (assetName != null && m_Configs.TryGetValue(assetName, out config))
            {
                return config;
            }
            return new SortedDictionary<int, List<DependencyAsset>>();
        }
    }
}
