/// <summary>
/// The answer to a change of name (GameMsg_S2C_ChangeRoleName.m_nRes; 0: done).
/// </summary>
public enum ChangeRoleNameRes
{
    CHANGEROLENAME_SUCESS = 0,
    CHANGEROLENAME_NOTENOUGH_RMB,
    CHANGEROLENAME_NAMEERROR,
    CHANGEROLENAME_REPEATEDROLENAME,
}
