/*
 * Carries what CartControl reads when its window opens, passed as the window data's ExData. It
 * holds the cart type, the goods used only for SaveCurrent carts, and the mall control whose guide
 * state decides whether the guide arrow is shown.
 */
using LoveDance.Client.Network.Mall;
using System.Collections.Generic;

public class MallCartParam
{
	private Dictionary<uint, MallGood> cartGoods;

	private CartControl.CartType cartType;

	private UIMallControl mallCtl;

	public Dictionary<uint, MallGood> CartGoods
	{
		get
		{
			return this.cartGoods;
		}
		set
		{
			this.cartGoods = value;
		}
	}

	public CartControl.CartType CartType
	{
		get
		{
			return this.cartType;
		}
		set
		{
			this.cartType = value;
		}
	}

	public UIMallControl UIMallCtl
	{
		get
		{
			return this.mallCtl;
		}
		set
		{
			this.mallCtl = value;
		}
	}
}
