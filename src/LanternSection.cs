using System.Collections.Generic;
using System.Text;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The zones of the plot chosen, with the pictures of the plot: an open zone chosen asks for its
/// stages (its opening story first when it has one). Each zone has a copy of the zone item, named
/// "Zone" and its index, whose button sends OnClickZone.
/// </summary>
public class LanternSection : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LblZones = null;
	[SerializeField]
	private GameObject m_ZoneItem = null;

	private bool m_IsMainPlot = false;
	private List<GameObject> m_ZoneItems = new List<GameObject>();

	public void InitSectionList(bool bIsMainPlot, LanternPictureList pictureList)
	{
		ClearSectionList();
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
			GameObject item = (GameObject)Instantiate(m_ZoneItem);
			item.name = "Zone" + LanternData.m_InstanceZoneList[i].m_ZoneIndex;
			item.transform.parent = transform;
			item.SetActive(true);
			m_ZoneItems.Add(item);
		}
		m_LblZones.text = text.ToString();
	}

	public void ClearSectionList()
	{
		m_LblZones.text = string.Empty;
		for (int i = 0; i < m_ZoneItems.Count; i++)
		{
			Destroy(m_ZoneItems[i]);
		}
		m_ZoneItems.Clear();
	}

	private void OnClickZone(GameObject item)
	{
		ChooseZone(byte.Parse(item.name.Substring("Zone".Length)));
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
