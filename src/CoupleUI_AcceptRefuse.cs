using UnityEngine;
using LoveDance.Client.Data.Tips;

/// <summary>
/// Refusing a couple request: the player writes the reason sent to the role.
/// </summary>
public class CoupleUI_AcceptRefuse : MonoBehaviour
{
	[SerializeField]
	private CoupleUI_AcceptControl m_Control;
	[SerializeField]
	private UILabel m_LabelTitle;
	[SerializeField]
	private UIInput m_InputReason;

	public void InitRefuseInfo(string roleName)
	{
		m_LabelTitle.text = SystemTips.GetTipsContent("Couple_RefuseTitle", new string[] { string.Empty, roleName });
		m_InputReason.text = string.Empty;
	}

	void OnClickSendBtn()
	{
		m_Control.RequestRefuse(m_InputReason.text);
	}

	void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
