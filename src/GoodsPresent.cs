using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Mall;

/// <summary>
/// The panel of goods given to (or asked of) another player: the goods, what they cost in all, and
/// the words sent with them.
/// </summary>
public class GoodsPresent : MonoBehaviour
{
	[SerializeField]
	private UILabel m_GoodsList = null;
	[SerializeField]
	private UILabel m_TotalPrice = null;
	[SerializeField]
	private UIInput m_LeaveMessage = null;
	/// <summary>
	/// The role asked for the goods (the cart's ask-for panel).
	/// </summary>
	[SerializeField]
	private UIInput m_RoleName = null;

	private List<MallGood> m_Goods = new List<MallGood>();

	public List<MallGood> Goods
	{
		get { return m_Goods; }
	}

	public string RoleName
	{
		get { return m_RoleName.text.Trim(); }
	}

	public string LeaveMessage
	{
		get { return m_LeaveMessage.text; }
	}

	public void Activate()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Lists the goods' names, one a line, and the total price.
	/// </summary>
	public IEnumerator InitGoods(Dictionary<uint, MallGood> goods, CartUnit.GoodsPrice totalPrice)
	{
		m_Goods = new List<MallGood>(goods.Values);
		List<string> names = m_Goods.ConvertAll(g => g.m_ItemInfo != null ? g.m_ItemInfo.m_strName : g.m_nType.ToString());
		m_GoodsList.text = string.Join("\n", names);
		m_TotalPrice.text = totalPrice.ToText();
		yield break;
	}

	public void InitLeaveMessage(string message)
	{
		m_LeaveMessage.text = message;
	}

	/// <summary>
	/// The goods went: the panel empties and closes.
	/// </summary>
	public void SendResult()
	{
		m_Goods.Clear();
		m_GoodsList.text = string.Empty;
		m_TotalPrice.text = string.Empty;
		m_LeaveMessage.text = string.Empty;
		gameObject.SetActive(false);
	}
}
