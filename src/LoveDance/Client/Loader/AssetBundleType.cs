namespace LoveDance.Client.Loader
{
    /// <summary>
    /// The kinds of asset bundle an effect depends on. Each kind has its own folder (named after it)
    /// and its own file extension (its name in lower case); EnchantLoader makes one loader per kind
    /// from Texture up to Max.
    /// </summary>
    public enum AssetBundleType
    {
        Texture = 0,
        Material,
        Shader,
        Max,
    }
}
