namespace LoveDance.Client.Logic.DanceGroup
{
    /// <summary>
    /// The answer to accepting an invitation into a dance group.
    /// </summary>
    public enum EAcceptDanceGroupMemberResult : byte
    {
        EAcceptDanceGroupMemberResult_Success = 0,
        EAcceptDanceGroupMemberResult_GroupNotExist = 1,
        EAcceptDanceGroupMemberResult_MaxCount = 2,
        EAcceptDanceGroupMemberResult_HasGroup = 3,
    }
}
