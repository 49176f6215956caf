using UnityEngine;

/// <summary>
/// Changing the amusement room's name and password: the inputs start from the room's, and OK sends
/// them.
/// </summary>
public class AmusementUI_ChangeInfo : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;
	[SerializeField]
	private UIInput m_InputName;
	[SerializeField]
	private UIInput m_InputPwd;

	public void InitChangeInfo()
	{
		m_InputName.text = AmusementData.m_RoomName;
		m_InputPwd.text = AmusementData.m_RoomPwd;
	}

	void OnClickOKBtn()
	{
		m_Control.RequestChangeInfo(m_InputName.text, m_InputPwd.text);
		gameObject.SetActive(false);
	}

	void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
