/*
 * Exposes a serialized checkbox and two labels, assigned in the Unity inspector, through read-only
 * properties so other components can update them without replacing the references.
 */
using UnityEngine;

public class CartGoodsPrice : MonoBehaviour
{
	[SerializeField]
	private UICheckbox m_CheckBoxPrice;

	[SerializeField]
	private UILabel m_LabelPrice;

	[SerializeField]
	private UILabel m_LabelPriceChoosed;

	public UICheckbox CheckBoxPrice
	{
		get
		{
			return this.m_CheckBoxPrice;
		}
	}

	public UILabel LabelPrice
	{
		get
		{
			return this.m_LabelPrice;
		}
	}

	public UILabel LabelPriceChoosed
	{
		get
		{
			return this.m_LabelPriceChoosed;
		}
	}
}
