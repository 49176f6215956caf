using System.Collections.Generic;

/// <summary>
/// One event of a match timeline: at m_Time (seconds of match time) the match sends
/// m_functionName with this element to its objects; the parameters are read back by index.
/// </summary>
public class TimeLineElement
{
	public float m_Time;
	public string m_functionName;
	private List<object> m_Params = new List<object>();

	public void pushParam(object param)
	{
		m_Params.Add(param);
	}

	public object GetParamByIndex(int index)
	{
		if (index >= 0 && index < m_Params.Count)
		{
			return m_Params[index];
		}
		return null;
	}
}
