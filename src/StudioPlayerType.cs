/// <summary>
/// Who stands in the studio: a role, or one of the studio's NPC models.
/// </summary>
public enum StudioPlayerType
{
	Player,
	NPC,
}
