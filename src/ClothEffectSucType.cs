/// <summary>
/// What the cloth effect success window tells: an effect put on a cloth, or raised a level.
/// </summary>
public enum ClothEffectSucType
{
    Replace,
    LevelUp,
}
