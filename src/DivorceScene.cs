using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.Divorce;

/// <summary>
/// On the divorce stage: puts copies of the two (and the unnamed third one) on the stage's places
/// (stand position 0: the man, the woman, the third) and loads the animations they play there;
/// ReleaseAllAnimation lets them go when the scene is left.
/// </summary>
public class DivorceScene : MonoBehaviour
{
	private const string BoyAniName = "Divorce_Boy";
	private const string GirlAniName = "Divorce_Girl";

	private List<string> m_LoadedAnimations = new List<string>();

	public IEnumerator PlayerEnterScene(bool bNewStyle)
	{
		Transform[] places = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition;
		List<DivorcePlayer> players = new List<DivorcePlayer>();
		players.Add(DivorceData.m_MalePlayer);
		players.Add(DivorceData.m_FemalePlayer);
		if (DivorceData.m_NeedThirdPlayer)
		{
			players.Add(DivorceData.m_ThirdPlayer);
		}
		for (int i = 0; i < players.Count && i < places.Length; ++i)
		{
			if (players[i] == null || players[i].m_Player == null)
			{
				continue;
			}
			IEnumerator itor = DivorceData.ReplacePlayer(players[i].m_Player, places[i].gameObject, PhysicsType.Player);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		IEnumerator load = LoadAnimation(BoyAniName);
		while (load.MoveNext())
		{
			yield return null;
		}
		load = LoadAnimation(GirlAniName);
		while (load.MoveNext())
		{
			yield return null;
		}

		if (bNewStyle)
		{
			for (int i = 0; i < DivorceData.m_PlayerList.Count; ++i)
			{
				if (DivorceData.m_PlayerList[i] != null)
				{
					DivorceData.m_PlayerList[i].CurrentStyle = PlayerStyleType.Divorce;
				}
			}
		}
	}

	public void ReleaseAllAnimation()
	{
		for (int i = 0; i < m_LoadedAnimations.Count; ++i)
		{
			AnimationLoader.ReleaseSignleAnimation(m_LoadedAnimations[i]);
		}
		m_LoadedAnimations.Clear();
	}

	private IEnumerator LoadAnimation(string aniName)
	{
		IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
		while (itor.MoveNext())
		{
			yield return null;
		}
		m_LoadedAnimations.Add(aniName);
	}
}
