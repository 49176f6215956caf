namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Why adding power to the group's activity star failed (0 is success).
    /// </summary>
    public enum DanceGroupActivityStarAddPowerErrorType : int
    {
        DanceGroupActivityStar_AddPower_Faile_AlreadyFull = 1,
        DanceGroupActivityStar_AddPower_Faile_AlreadyMaxStar = 2,
        DanceGroupActivityStar_AddPower_Faile_NoEnoughMoney = 3,
        DanceGroupActivityStar_AddPower_Faile_NoEnoughMCoin = 4,
        DanceGroupActivityStar_AddPower_Faile_JoinDanceGroupTimeNotEnough = 5,
    }
}
