/// <summary>
/// Which menu an option list shows.
/// </summary>
public enum OptionListType
{
	DanceGroupHallOption,
}
