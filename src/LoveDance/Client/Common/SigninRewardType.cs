namespace LoveDance.Client.Common
{
    /// <summary>
    /// Sign-in reward kinds with explicit values 0 to 5.
    /// </summary>
    public enum SigninRewardType
    {
        Money = 0, 
        BindCoin = 1,
        Cloth = 2,
        Prop = 3,
        None = 4, 
        Error = 5,//奖励类型错误
    }
}
