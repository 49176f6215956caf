using System.Collections.Generic;
using System.Text;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The zones of the plot chosen, with the pictures of the plot: an open zone chosen asks for its
/// stages (its opening story first when it has one).
/// </summary>
public class LanternSection : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblZones = null;

	private bool m_IsMainPlot = false;

	public void InitSectionList(bool bIsMainPlot, LanternPictureList pictureList)
	{
		m_IsMainPlot = bIsMainPlot;
		LanternData.m_ListTotlePicName = new List<string>(bIsMainPlot ? LanternData.m_ListMainStagePicName : LanternData.m_ListThemedStagePicName);
		if (pictureList != null)
		{
			pictureList.InitPictureList(LanternData.m_ListTotlePicName);
		}
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < LanternData.m_InstanceZoneList.Count; i++)
		{
			text.AppendLine(LanternData.m_InstanceZoneList[i].m_ZoneName);
		}
		m_LblZones.text = text.ToString();
	}

	public void ClearSectionList()
	{
		m_LblZones.text = string.Empty;
	}

	/// <summary>
	/// A zone is chosen by its index; a closed one is not entered.
	/// </summary>
	public void ChooseZone(byte zoneIndex)
	{
		LanternInstanceZoneBriefInfo zone = LanternData.GetZoneBriefInfoByIndex(zoneIndex);
		if (zone == null || !zone.m_HasActivated)
		{
			return;
		}
		LanternData.m_ChoosedZone = zoneIndex;
		if (zone.m_HasStory)
		{
			GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
			msg.m_StoryType = (byte)LoveDance.Client.Common.LanternFrom.EnterZone;
			msg.m_IsMainStage = m_IsMainPlot;
			msg.m_ZoneID = zoneIndex;
			NetworkMgr.SendMsg(msg);
		}
		else
		{
			GameMsg_C2S_RequestInstanceZoneInfo msg = new GameMsg_C2S_RequestInstanceZoneInfo();
			msg.m_IsMainStage = m_IsMainPlot;
			msg.m_ZoneIndex = zoneIndex;
			NetworkMgr.SendMsg(msg);
		}
	}
}
