/// <summary>
/// Why a festival wish failed (GameMsg_S2C_FestivalWishFail.m_ErrorType).
/// </summary>
public enum FestivalWishError : ushort
{
    InsufficientCoupons = 1,
    NoWishCount = 2,
}
