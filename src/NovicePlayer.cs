/// <summary>
/// A role the novice teaching makes for itself, such as the teacher whose model goes on the stand.
/// </summary>
public class NovicePlayer
{
    public PlayerBase m_Player = null;

    public NovicePlayer(PlayerBase player)
    {
        m_Player = player;
    }
}
