using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The server asks a password for a room: the dialog holds which room it is for.
/// </summary>
public class LobbyUI_DRoomPwd : MonoBehaviour
{
	[SerializeField]
	private UIInput m_InputPwd = null;

	private uint m_RoomID = 0;

	public uint RoomID
	{
		get { return m_RoomID; }
	}

	public void Prepare(uint roomID)
	{
		m_RoomID = roomID;
		m_InputPwd.text = string.Empty;
	}

	/// <summary>
	/// Enters the room with the password typed; the server refuses a wrong one (GameMsg_S2C_EnterRoomFail).
	/// </summary>
	private void OnClickConfirmBtn()
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_EnterRoom()
		{
			m_nRoomID = m_RoomID,
			m_strRoomPwd = m_InputPwd.text,
			m_bAudience = LobbyUI_Ctrl.lobbycontrol != null && LobbyUI_Ctrl.lobbycontrol.IsSpectator,
			m_nPhoneOS = (byte)CommonValue.PhoneOS
		});
		gameObject.SetActive(false);
	}

	private void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
