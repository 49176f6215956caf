/// <summary>
/// The state of a day of the sign-in board as the server sends it (SigninParam.m_SigninState):
/// after SigninState's values, a day missed that can still be signed (re-signed).
/// </summary>
public enum eSiginState
{
    enum_ReSigninData = 4,
}
