/// <summary>
/// An int held by reference, so a result object can hand out its counters and keep updating them.
/// </summary>
public class WrappedInt
{
	public int Value;
}
