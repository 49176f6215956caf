namespace LoveDance.Client.Logic.DanceGroup
{
    /// <summary>
    /// GameMsg_S2C_RequestEnterDanceGroupResult.m_nResult: 0 on success; 8 and 9 come with a
    /// cooldown (DanceGroupHallUI_Control compares the numbers). Other codes have tips
    /// DanceGroup_ApplyError_&lt;code&gt;.
    /// </summary>
    public enum DanceGroupApplyFailedResult : byte
    {
        RESULT_SUCCEED = 0,
        Reason_OrgAppliedCD = 8,
        Reason_NewAppliedCD = 9,
    }
}
