/// <summary>
/// A role's sex as the requests carry it (1: boy).
/// </summary>
public enum RoleSex : byte
{
    Female = 0,
    Male = 1,
}
