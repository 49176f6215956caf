using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// A room of the lobby's list: number, name, lock, mode, whether it plays, how many are in; a
/// click asks to enter it.
/// </summary>
public class LobbyUI_DRoomItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_LblRoomID = null;
	[SerializeField]
	private UILabel m_LblRoomName = null;
	[SerializeField]
	private UILabel m_LblMode = null;
	[SerializeField]
	private UILabel m_LblPlayerCount = null;
	[SerializeField]
	private UISprite m_SprLock = null;
	[SerializeField]
	private UISprite m_SprPlaying = null;

	private uint m_RoomID = 0;

	public void InitRoomItem(LobbyRoomInfo info)
	{
		m_RoomID = info.m_nRoomID;
		m_LblRoomID.text = info.m_nRoomID.ToString();
		m_LblRoomName.text = info.m_strRoomName;
		CModelInfo model = ModelDataMgr.GetModelByID(info.m_nMode);
		m_LblMode.text = model != null ? model.m_strModelName : SystemTips.GetTipsContent("Room_ModeAll");
		m_LblPlayerCount.text = info.m_nPlayerCount.ToString();
		m_SprLock.gameObject.SetActive(info.m_bHasPwd);
		m_SprPlaying.gameObject.SetActive(info.m_bPlaying);
	}

	private void OnClickRoomItem()
	{
		if (LobbyUI_Ctrl.lobbycontrol != null)
		{
			LobbyUI_Ctrl.lobbycontrol.RequestTryEnterRoom(m_RoomID);
		}
	}
}
