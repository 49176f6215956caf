using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LoveDance.Client.Data.Tips;

/// <summary>
/// The roles in the studio by their place, one line each (tip "Studio_PlayerHost" for the host,
/// "Studio_Player" for the others); the studio's NPC models are left out.
/// </summary>
public class StudioUI_PlayerList : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelPlayers;

	public void InitSutdioPlayer()
	{
		RefreshStudioPlayer();
	}

	public void RefreshStudioPlayer()
	{
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<byte, StudioPlayerInfo> item in StudioData.GetStudioGuestsPos())
		{
			StudioPlayerInfo info = item.Value;
			if (info == null || info.m_PlayerType == StudioPlayerType.NPC)
			{
				continue;
			}
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			text.Append(SystemTips.GetTipsContent(info.m_bHost ? "Studio_PlayerHost" : "Studio_Player", new string[] { string.Empty, info.m_strRoleName }));
		}
		m_LabelPlayers.text = text.ToString();
	}
}
