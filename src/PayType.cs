/// <summary>
/// The money a special-mall goods is paid with (as MallGood's pay types).
/// </summary>
public enum PayType
{
	PayType_None = 0,
	PayType_M = 1,
	PayType_Money = 3,
	PayType_BM = 4,
}
