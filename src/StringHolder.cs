/// <summary>
/// A list of names stored with a loaded model (the bone names of a skinned part).
/// </summary>
public class StringHolder
{
	public string[] content;
}
