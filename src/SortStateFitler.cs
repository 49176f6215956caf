using LoveDance.Client.Logic.Mall;

/// <summary>
/// How the mall's goods are sorted.
/// </summary>
public static class SortStateFitler
{
	public static SortType SortState = SortType.SortType_Default;

	public static void ResetDefault()
	{
		SortState = SortType.SortType_Default;
	}
}
