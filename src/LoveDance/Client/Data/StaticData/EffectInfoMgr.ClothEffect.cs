using LoveDance.Client.Logic.ClothEffect;

namespace LoveDance.Client.Data.StaticData
{
    public static partial class EffectInfoMgr
    {
        /// <summary>
        /// The cloth effect tables (effects, seals, suits, colours, level-ups); ClothEffectStaticDataMgr
        /// reads them itself.
        /// </summary>
        public static readonly ClothEffectStaticDataMgr m_ClothEffectStaticDataMgr = new ClothEffectStaticDataMgr();
    }
}
