using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Couple;

/// <summary>
/// The answer to the player's couple request: agreed, or refused with the reason given.
/// </summary>
public class CoupleUI_AppResControl : MonoBehaviour
{
	[SerializeField]
	private CoupleUI_AcceptControl m_Control;
	[SerializeField]
	private UILabel m_LabelResult;

	public void Show(CoupleApplyResData data)
	{
		if (data.m_IsAgree)
		{
			m_LabelResult.text = SystemTips.GetTipsContent("Couple_ApplyAgree", new string[] { string.Empty, data.m_RoleName });
		}
		else
		{
			m_LabelResult.text = SystemTips.GetTipsContent("Couple_ApplyRefuse", new string[] { string.Empty, data.m_RoleName, data.m_Reason });
		}
	}

	void OnClickOKBtn()
	{
		m_Control.CloseAccept();
	}
}
