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

	private void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
