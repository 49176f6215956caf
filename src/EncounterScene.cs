using System.Collections;
using UnityEngine;
using LoveDance.Client.Common;

/// <summary>
/// On the encounter stage: puts a copy of each guest on the stage's places (stand position 0, in
/// guest order), and tears the room down when the connection is lost.
/// </summary>
public class EncounterScene : MonoBehaviour
{
	public IEnumerator PlayerEnterScene(bool bNewStyle)
	{
		Transform[] places = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition;
		for (int i = 0; i < EncounterData.m_GuestList.Count && i < places.Length; ++i)
		{
			IEnumerator itor = EncounterData.ReplacePlayer(EncounterData.m_GuestList[i], places[i].gameObject, PhysicsType.Player);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		if (bNewStyle)
		{
			for (int i = 0; i < EncounterData.m_EncounterPlayer.Count; ++i)
			{
				if (EncounterData.m_EncounterPlayer[i] != null)
				{
					EncounterData.m_EncounterPlayer[i].CurrentStyle = PlayerStyleType.Encounter;
				}
			}
		}
	}

	public void OnDisconnect()
	{
		EncounterData.DestroyRoom();
	}
}
