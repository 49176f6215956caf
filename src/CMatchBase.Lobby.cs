using LoveDance.Client.Common;
using LoveDance.Client.Network;

public abstract partial class CMatchBase
{
	/// <summary>
	/// The room went away during the match: back to the lobby with the reason.
	/// </summary>
	protected void BackToLobby()
	{
		BackToWorldData data = new BackToWorldData();
		data.m_strTips = RoomData.QuitTips();
		UIFlag lobby = RoomData.RoomType == CreateRoomType.Normal ? UIFlag.UI_Lobby : UIFlag.UI_LiveLobby;
		RoomData.DestroyRoom();
		MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(lobby, data));
	}
}
