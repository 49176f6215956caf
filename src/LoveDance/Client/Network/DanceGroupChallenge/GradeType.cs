namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// The grade of a challenge stage result (the values of RoomDanceGrade).
    /// </summary>
    public enum GradeType : byte
    {
        GRADE_NONE_TYPE = 0,
        GRADE_D_TYPE,
        GRADE_C_TYPE,
        GRADE_B_TYPE,
        GRADE_A_TYPE,
        GRADE_S_TYPE,
        GRADE_SS_TYPE,
    }
}
