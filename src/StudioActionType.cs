/// <summary>
/// A studio animation played by one role alone, or by the whole group together.
/// </summary>
public enum StudioActionType
{
	Individual,
	Group,
}
