using UnityEngine;

/// <summary>
/// Gives the group resources A, B and C in the amounts typed.
/// </summary>
public class MyDanceGroupUI_Contribute : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UIInput[] m_InputRes = new UIInput[3];

	public void InitContribute()
	{
		foreach (UIInput input in m_InputRes)
		{
			input.text = "0";
		}
	}

	void OnClickConfirmBtn()
	{
		uint[] counts = new uint[3];
		for (int i = 0; i < 3; i++)
		{
			uint.TryParse(m_InputRes[i].text, out counts[i]);
		}
		if (counts[0] + counts[1] + counts[2] > 0)
		{
			m_Control.RequestContributeRes(counts[0], counts[1], counts[2]);
			gameObject.SetActive(false);
		}
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
