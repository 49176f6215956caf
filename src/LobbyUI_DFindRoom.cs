using UnityEngine;

/// <summary>
/// Finding a room by its number: the number typed is asked to be entered.
/// </summary>
public class LobbyUI_DFindRoom : MonoBehaviour
{
	[SerializeField]
	private UIInput m_InputRoomID = null;

	public void PrepareCreate()
	{
		m_InputRoomID.text = string.Empty;
	}

	private void OnClickConfirmBtn()
	{
		uint roomID;
		if (uint.TryParse(m_InputRoomID.text, out roomID) && roomID > 0 && LobbyUI_Ctrl.lobbycontrol != null)
		{
			LobbyUI_Ctrl.lobbycontrol.OnFindRoomById(roomID);
			gameObject.SetActive(false);
		}
	}

	private void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
