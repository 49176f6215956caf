namespace LoveDance.Client.Common
{
    /// <summary>
    /// None is 9, leaving 4 to 8 unused; NeedSign 0 is the default.
    /// </summary>
    public enum SigninState
    {
        NeedSign = 0, //需要签到
        FullSign = 1, //已完成全勤
        PartSign = 2, //已经签到过
        NotYet = 3, //尚未签到
        None = 9, //无

        // The day that can be signed now (the window's name for NeedSign).
        Sign = NeedSign,
    }
}
