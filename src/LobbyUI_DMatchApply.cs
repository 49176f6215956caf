using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// Asking for a match: the song mode is chosen (none: any mode), then the lobby applies.
/// </summary>
public class LobbyUI_DMatchApply : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblMode = null;

	private SongMode m_Mode = SongMode.None;

	public string ModeName
	{
		get
		{
			CModelInfo model = ModelDataMgr.GetModelByID((byte)m_Mode);
			return model != null ? model.m_strModelName : SystemTips.GetTipsContent("Room_ModeAll");
		}
	}

	public void PrepareMatchApply()
	{
		ChooseMode(SongMode.None);
	}

	public void ChooseMode(SongMode mode)
	{
		m_Mode = mode;
		m_LblMode.text = ModeName;
	}

	/// <summary>
	/// Steps to the next song mode, back to any mode after the last.
	/// </summary>
	private void OnClickNextModeBtn()
	{
		ChooseMode((SongMode)(((int)m_Mode + 1) % (int)SongMode.Max));
	}

	private void OnClickApplyBtn()
	{
		if (LobbyUI_Ctrl.lobbycontrol != null)
		{
			LobbyUI_Ctrl.lobbycontrol.RequestApplyMatch(m_Mode);
		}
		gameObject.SetActive(false);
	}

	private void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
