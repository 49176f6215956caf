using UnityEngine;

/// <summary>
/// Waiting for a match in the chosen mode, until it starts or the player cancels.
/// </summary>
public class LobbyUI_DMatchWait : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblMode = null;

	public void SetChoosedMode(string modeName)
	{
		m_LblMode.text = modeName;
	}

	private void OnClickCancelBtn()
	{
		if (LobbyUI_Ctrl.lobbycontrol != null)
		{
			LobbyUI_Ctrl.lobbycontrol.RequestCancelMatch();
		}
		gameObject.SetActive(false);
	}
}
