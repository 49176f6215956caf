using UnityEngine;

/// <summary>
/// Edits the group's profile and shows its badge with the badge effect; the badge button works
/// again once the server has answered a badge change without error.
/// </summary>
public class MyDanceGroupUI_Manage_ChangeInfo : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UIInput m_InputProfile;

	[SerializeField]
	private Transform m_LogoIcon;

	[SerializeField]
	private UIImageButton m_BtnChangeLogo;

	private EffectElemTuanhui m_Effect = new EffectElemTuanhui();

	public void InitChangeInfo()
	{
		m_InputProfile.text = MyDanceGroupData.m_MyGroupInfo.m_strProfile;
		m_Effect.tf = m_LogoIcon;
		m_Effect.Pos = m_LogoIcon.position;
		m_Control.AddEffectPartSync(m_Effect, MyDanceGroupData.m_MyGroupInfo.m_nEffect, false);
	}

	public void ChangeLogoBtnState(int errorCode)
	{
		m_BtnChangeLogo.isEnabled = errorCode == 0;
	}

	public void UnloadEffect()
	{
		m_Control.UnloadEffectSync(m_Effect);
	}

	void OnClickSaveBtn()
	{
		m_Control.RequestChangeIntro(m_InputProfile.text);
	}
}
