/*
 * Abstract base for parameter objects; GetMapJson returns null unless a subclass overrides it.
 */
using System.Collections.Generic;

public abstract class PParamInfo
{
	protected PParamInfo(){}
	
	public virtual Dictionary<string, string> GetMapJson()
	{
		return null;
	}
}
