namespace LoveDance.Client.Loader
{
    /// <summary>
    /// One bundle an asset needs loaded before itself (a row of its AssetBundleConfig).
    /// </summary>
    public class DependencyAsset
    {
        private AssetBundleType m_AssetType = AssetBundleType.Texture;
        private string m_AssetName = string.Empty;

        public DependencyAsset(AssetBundleType assetType, string assetName)
        {
            m_AssetType = assetType;
            m_AssetName = assetName;
        }

        public AssetBundleType AssetType
        {
            get { return m_AssetType; }
        }

        public string AssetName
        {
            get { return m_AssetName; }
        }
    }
}
