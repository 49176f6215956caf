/// <summary>
/// The kinds of welfare the welfare window lists, in its order; WalfareFactory gives each its
/// IWelfare. Max is one past the last kind.
/// </summary>
public enum EWelfareType
{
    None = 0,
    Checkin = 1,
    Activeness,
    Max,
}
