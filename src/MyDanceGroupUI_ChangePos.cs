using UnityEngine;

/// <summary>
/// Renames the title of a position (the position number and its new title are typed).
/// </summary>
public class MyDanceGroupUI_ChangePos : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UIInput m_InputPos;

	[SerializeField]
	private UIInput m_InputTitle;

	void OnClickConfirmBtn()
	{
		ushort pos;
		if (ushort.TryParse(m_InputPos.text, out pos) && !string.IsNullOrEmpty(m_InputTitle.text))
		{
			m_Control.RequestChangePosTitle(pos, m_InputTitle.text);
			gameObject.SetActive(false);
		}
	}

	void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
