using System.Collections.Generic;

/// <summary>
/// An outfit the mall recommends: its goods' item types.
/// </summary>
public class CHotCommend
{
	public List<uint> ListGoods = new List<uint>();
}
