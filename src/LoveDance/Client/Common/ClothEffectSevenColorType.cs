namespace LoveDance.Client.Common
{
    /// <summary>
    /// The colours of the seven-colour clothes (CItemInfo.m_ClothColor); Init is none.
    /// </summary>
    public enum ClothEffectSevenColorType
    {
        Init = 0,
        Red,
        Orange,
        Yellow,
        Green,
        Cyan,
        Blue,
        Purple,
    }
}
