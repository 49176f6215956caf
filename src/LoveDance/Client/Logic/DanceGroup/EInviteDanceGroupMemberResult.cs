namespace LoveDance.Client.Logic.DanceGroup
{
    /// <summary>
    /// The answer to inviting a player into the dance group.
    /// </summary>
    public enum EInviteDanceGroupMemberResult : byte
    {
        EInviteDanceGroupMemberResult_Success = 0,
        EInviteDanceGroupMemberResult_InviteeHasGroup = 1,
        EInviteDanceGroupMemberResult_MaxCount = 2,
        EInviteDanceGroupMemberResult_InCD = 3,
    }
}
