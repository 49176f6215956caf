/*
 * Handles the room password panel. On confirm, input with Chinese characters is rejected with a
 * tip and the panel stays open; any other input closes the panel. PrepareReset fills the field
 * with the current password.
 */
using UnityEngine;

public class WeddingRoomUI_ChangePwd : MonoBehaviour
{
	[SerializeField]
	private WeddingRoomUI_Control m_Control;
	[SerializeField]
	private UIInput m_RoomPwd;

	void OnConfirmClick()
	{
		string pwdTmp = m_RoomPwd.text;
		if(LoveDance.Client.Common.CommonFunc.HasChinese(pwdTmp))
		{
			string sTips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Login_RegChinesePwd");
			LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(sTips);
		}
		else
		{
			// A request is sent only when the text differs from the stored password.
			if(m_RoomPwd.text != MyWeddingRoomData.m_WeddingRoomPwd)
			{
				m_Control.RequestChangePwd( m_RoomPwd.text );
			}
			gameObject.SetActive(false);
		}		
	}

	void OnCancelClick()
	{
		gameObject.SetActive(false);
	}

	public void PrepareReset()
	{
		m_RoomPwd.text = MyWeddingRoomData.m_WeddingRoomPwd;
	}
}
