namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The error of a skill training answer; ET_None is success.
    /// </summary>
    public enum SkillTrainingError : byte
    {
        ET_None = 0,
    }
}
