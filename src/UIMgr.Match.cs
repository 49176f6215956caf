using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Music;
using LoveDance.Client.Network.Room;
using UnityEngine;

public static partial class UIMgr
{
	/// <summary>
	/// Loads the match of the room's song: the stage scene of the room's scene
	/// (res/Levels/Stage_SCENE.view), the song (by the music board), the mode's window and the match
	/// of the song's mode (the prefab Match/RhythmMatch, Match/RainbowMatch, Match/TaiguMatch...; the
	/// heart-beat's is in its window) prepared with the stage the server sent; then tells the server
	/// the load is complete, and the match starts when the server starts the room.
	/// </summary>
	public static IEnumerator LoadMatch(byte[] stageInfo)
	{
		string matchName;
		UIFlag matchWnd;
		switch (RoomData.PlaySongMode)
		{
			case SongMode.Rhythm:
				matchName = "RhythmMatch";
				matchWnd = UIFlag.UI_Rhythm;
				break;
			case SongMode.Rainbow:
				matchName = "RainbowMatch";
				matchWnd = UIFlag.UI_Rainbow;
				break;
			case SongMode.Audition:
				matchName = "AuditionMatch";
				matchWnd = UIFlag.UI_Audition;
				break;
			case SongMode.Taiko:
				matchName = "TaiguMatch";
				matchWnd = UIFlag.UI_TaiGu;
				break;
			case SongMode.Tradition:
				matchName = "TranditionalMatch";
				matchWnd = UIFlag.UI_Tranditional;
				break;
			case SongMode.Osu:
				matchName = "OsuMatch";
				matchWnd = UIFlag.UI_Osu;
				break;
			case SongMode.SuperOsu:
				matchName = "OsuMatch";
				matchWnd = UIFlag.UI_SuperOsu;
				break;
			case SongMode.HeartBeat:
				// The heart-beat match is part of its window.
				matchName = null;
				matchWnd = UIFlag.UI_HeartBeat;
				break;
			default:
				Debug.LogError("UIMgr LoadMatch, no match for song mode " + RoomData.PlaySongMode);
				yield break;
		}

		IEnumerator itor = SceneLoader.LoadStageScene("Stage_" + RoomData.PlayScene);
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.SendMessage("PlayerEnterScene", true, SendMessageOptions.DontRequireReceiver);
		}

		CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(RoomData.PlaySongID);
		MusicLoader music = new MusicLoader(musicInfo.m_strFileName, GlobalValue.s_AudioExtensionType, GlobalValue.s_AudioType);
		itor = music.LoadMusicSync(false);
		while (itor.MoveNext())
		{
			yield return null;
		}

		itor = ShowUIAsync(matchWnd);
		while (itor.MoveNext())
		{
			yield return null;
		}

		CMatchBase match;
		if (matchName != null)
		{
			match = ((GameObject)Object.Instantiate(Resources.Load("Match/" + matchName, typeof(GameObject)))).GetComponent<CMatchBase>();
		}
		else
		{
			match = GetUIWnd(matchWnd).GetComponentInChildren<CMatchBase>();
		}
		match.PrepareMatch(stageInfo, music.audioClip, RoomData.SelfRoomType == RoleRoomType.Dancer);

		GameMsg_C2S_LoadingStartRoomProgress progress = new GameMsg_C2S_LoadingStartRoomProgress();
		progress.m_nRate = 100;
		NetworkMgr.SendMsg(progress);
	}
}
