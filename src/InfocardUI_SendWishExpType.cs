/*
 * One price-type toggle in the send-wish dialog: it holds the type byte that InfocardUI_SendWish
 * reads, shows its label text, and colors the label white when checked or light cyan when not.
 */
using UnityEngine;

public class InfocardUI_SendWishExpType : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_ExpType;

	private byte m_Type;

	public byte Type
	{
		get
		{
			return m_Type;
		}
		set
		{
			m_Type = value;
		}
	}

	public void SetLabel(string str)
	{
		m_ExpType.text = str;
	}

	public void SetChecked(bool bCheck)
	{
		if(bCheck)
		{
			m_ExpType.color = Color.white;
		}
		else
		{
			// Each color channel is a 0–255 value divided by 255 to fit Unity's 0–1 range.
			Color unCheckColor = new Color(105/255f, 249/255f, 1f, 1f);
			m_ExpType.color = unCheckColor;
		}
	}
}
