/// <summary>
/// Holds a show-time span as integer begin and end times.
/// </summary>
public class CTaiguShowTime
{
	public int BeginTime;
	public int EndTime;
}
