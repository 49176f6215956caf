/*
 * Shows one map page by loading the current zone's map as the background and filling its grid with
 * stage items from a page info, reusing pooled items through a DragpanelItemCache. The background
 * shows a default texture until the async load calls LoadIconFinish. ReleaseBackground releases
 * the texture by the stored name and restores the default. The two lookups scan the occupied items
 * for a stage index and return null or Vector3.zero when none matches; the page list uses them to
 * place its markers.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network.Lantern;

using UnityEngine;

public class LanternZone_StagePageItem : DragpanelItem
{
	[SerializeField]
	private UITexture m_Background;

	[SerializeField]
	private UnityEngine.Texture2D m_texDefault;

	[SerializeField]
	private UISimpleGrid m_Grid;

	[SerializeField]
	private GameObject m_Prefab;

	private LanternZone_StagePageList m_Control;

	private DragpanelItemCache<LanternZone_StageItem> m_ItemCache;

	/// <summary>
	/// Stored so ReleaseBackground releases the same name that was requested.
	/// </summary>
	private string m_MapIconName = string.Empty;

	private void SetDefaultTexture()
	{
		m_Background.mainTexture = m_texDefault;
	}

	private void LoadIconFinish(string strIcon)
	{
		Texture texture = IconLoader.GetTexture(strIcon);
		if (texture != null)
		{
			m_Background.mainTexture = texture;
		}
		else
		{
			Debug.LogError("LanternZone_StagePageItem LoadIconFinish, There is no Icon : " + strIcon);
		}
	}

	public void SetPageInfo(LanternZoneStagePageInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
	{
		m_MapIconName = LanternData.m_CurZoneInfo.m_ZoneMapName;

		// The default is set before the async request, so a reused page shows the default rather
		// than an earlier texture while loading.
		SetDefaultTexture();
		IconLoader.LoadTextureAsync(LanternData.m_CurZoneInfo.m_ZoneMapName, new LoveDance.Client.Common.Callback<string>(LoadIconFinish));

		m_Control = control;
		// The cache is created once and reset on each call, so items from an earlier fill are
		// reused rather than added again.
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<LanternZone_StageItem>(m_Prefab, m_Grid);
		}
		// Each page stage takes one pooled item, and the items are set up in list order.
		m_ItemCache.ResetCache();

		for (int i = 0; i < info.m_PageStageList.Count; ++i)
		{
			LanternZone_StageItem stageItem = m_ItemCache.OccupyItem();
			if (stageItem != null)
			{
				stageItem.InitStageInfo(info.m_PageStageList[i], m_Control, param);
			}
		}
	}

	public void ReleaseBackground()
	{
		// The same callback method passed at load time is passed again to release.
		IconLoader.ReleaseTexture(m_MapIconName, new Callback<string>(LoadIconFinish));
		SetDefaultTexture();
	}

	public LanternZone_StageItem GetCurStageItemByIndex(byte index)
	{
		LanternZone_StageItem stageItem = null;

		// Stops at the first item whose StageIndex matches.
		for (int i = 0, count = m_ItemCache.ItemList.Count; i < count; ++i)
		{
			LanternZone_StageItem itemTemp = m_ItemCache.ItemList[i];
			if (itemTemp != null)
			{
				if (itemTemp.StageIndex == index)
				{
					stageItem = itemTemp;
					break;
				}
			}
			else
			{
				Debug.LogError("LanternZone_StagePageItem LanternZone_StageItem failed.LanternZone_StageItem can not be null.");
			}
		}

		return stageItem;
	}

	public Vector3 GetCurStagePosByIndex(byte index)
	{
		Vector3 destPos = Vector3.zero;

		for (int i = 0, count = m_ItemCache.ItemList.Count; i < count; ++i)
		{
			LanternZone_StageItem itemTemp = m_ItemCache.ItemList[i];
			if (itemTemp != null)
			{
				if (itemTemp.StageIndex == index)
				{
					// The position is local to this page, so a marker must be parented to the page
					// for it to line up.
					destPos = itemTemp.transform.localPosition;
					break;
				}
			}
			else
			{
				Debug.LogError("LanternZone_StagePageItem GetCurStagePosByIndex failed.LanternZone_StageItem can not be null.");
			}
		}

		return destPos;
	}
}
