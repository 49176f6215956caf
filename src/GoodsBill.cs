using System.Collections.Generic;
using LoveDance.Client.Network.Mall;

/// <summary>
/// The goods of one purchase, each with the price option picked.
/// </summary>
public class GoodsBill
{
	public List<MallGood> m_ListGoods = new List<MallGood>();

	public void Add(MallGood good)
	{
		m_ListGoods.Add(good);
	}
}
