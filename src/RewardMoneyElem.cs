/*
 * Plain pair of a currency type and an amount of that currency.
 */
using LoveDance.Client.Common;

public class RewardMoneyElem
{
	public Money_Type m_nCurrencyType;

	public uint m_nAmount;
}
