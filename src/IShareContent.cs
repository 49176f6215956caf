/// <summary>
/// The text a screen shares its photo with.
/// </summary>
public interface IShareContent
{
	string GetContent();
}
