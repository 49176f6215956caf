/// <summary>
/// The role object PlayerManager builds for players, the main one and the others (PlayerBase
/// holds all they do).
/// </summary>
public class NewPlayer : PlayerBase
{
}
