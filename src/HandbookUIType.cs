/// <summary>
/// The page the handbook opens on.
/// </summary>
public enum HandbookUIType
{
	Cloth,
	ClothEffect,
}
