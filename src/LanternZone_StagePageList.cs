/*
 * Builds the horizontally paged stage map and runs the steps that follow a stage result: reveal
 * stars on the played stage, scroll to the next stage's page if needed, move the current-stage
 * pointer there, then activate it. Pages are pooled items laid out at m_Grid.CellWidth intervals,
 * so page p sits at panel offset -CellWidth * p, and m_CurPage indexes the page items. Control
 * passes from ShowStageEffect to the stage item's ShowStar, then FinishShowStar, MoveByPage or
 * FinishMove, MoveToNextStage and ClickStageItem. That last spring ends by invoking the named
 * method on this object. A click request waits in Update for the click particle effect to end
 * before asking LanternZoneUI_Control for stage info.
 */
using System.Collections.Generic;

using LoveDance.Client.Common;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

using UnityEngine;

public class LanternZone_StagePageList : MonoBehaviour
{
	[SerializeField]
	private LanternZoneUI_Control m_Control;

	[SerializeField]
	private UIDraggablePanel m_Panel;

	[SerializeField]
	private UIImageButton m_BtnLeft;

	[SerializeField]
	private UIImageButton m_BtnRight;

	[SerializeField]
	private UISimpleGrid m_Grid;

	[SerializeField]
	private GameObject m_Prefab;

	[SerializeField]
	private int m_MaxPerPage = 6;
	
	[SerializeField]
	private Transform m_CurStagePoint;

	[SerializeField]
	private Transform m_TransformBestStage;
	
	[SerializeField]
	private ParticleSystem m_ParticleClickEffect;

	/// <summary>
	/// Shown while a page spring runs and hidden again in FinishMove.
	/// </summary>
	[SerializeField]
	private BoxCollider m_Block;

	private int m_CurPage;

	private int m_MaxPage;

	private SpringPanel m_SpringPanel;

	private DragpanelItemCache<LanternZone_StagePageItem> m_ItemCache;

	/// <summary>
	/// Stage to activate after star playback; ActivateStage resets it to 0.
	/// </summary>
	private byte m_NextStage;

	private bool m_AutoStart;

	/// <summary>
	/// Set when star playback needs a page scroll first, so FinishMove continues with
	/// MoveToNextStage once the scroll ends.
	/// </summary>
	private bool m_HasEffect;

	/// <summary>
	/// Polled by Update until the click particles stop.
	/// </summary>
	private bool m_IsPlayingClickEffect;

	public void InitStagePageList(byte curStage, LoveDance.Client.Common.LanternZoneWndParam param)
	{
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<LanternZone_StagePageItem>(m_Prefab, m_Grid);
		}
		m_ItemCache.ResetCache();

		List<LanternZoneStagePageInfo> stagePageList = LanternData.GetLanternStagePageList(m_MaxPerPage);
		for ( int i = 0; i < stagePageList.Count; ++i )
		{
			LanternZone_StagePageItem stagePageItem = m_ItemCache.OccupyItem();
			if (stagePageItem != null)
			{
				stagePageItem.SetPageInfo(stagePageList[i], this, param);
			}
		}

		m_CurPage = 0;
		m_MaxPage = stagePageList.Count;
		// With CellWidth 800 and page 2, the panel moves by (-1600, 0, 0) at once, and FinishMove
		// then sets the arrows for page 2.
		int page = LanternData.GetCurZoneStagePageByIndex(curStage);
		Vector3 dest = new Vector3(-m_Grid.CellWidth * page, 0.0f, 0.0f);
		// Resetting first makes the relative move start from page 0.
		m_Panel.ResetPosition();
		m_Panel.MoveRelative(dest, true);
		m_CurPage = page;
		FinishMove();

		SetCurStagePoint(curStage, page);
	}

	public void ReleaseBackgrounds()
	{
		List<LanternZone_StagePageItem> stagePageItems = m_ItemCache.ItemList;
		for (int i = 0; i < stagePageItems.Count; ++i)
		{
			stagePageItems[i].ReleaseBackground();
		}
	}

	public void ShowStageEffect(byte stars, byte curStage, byte nextStage, bool autoStart)
	{
		m_NextStage = nextStage;
		m_AutoStart = autoStart;

		// Only the current page is searched; if the played stage is not on it, no star playback
		// starts and the chain stops here.
		LanternZone_StageItem stageItem = m_ItemCache.ItemList[m_CurPage].GetCurStageItemByIndex(curStage);
		if (stageItem != null)
		{
			stageItem.ShowStar(stars);
		}
	}

	public void FinishShowStar()
	{
		int page = LanternData.GetCurZoneStagePageByIndex(m_NextStage);
		// A next stage on the current page is moved to directly; otherwise the page scrolls first
		// and m_HasEffect makes FinishMove continue.
		if (page == m_CurPage)
		{
			MoveToNextStage();
		}
		else
		{
			m_HasEffect = true;
			MoveByPage(page);
		}
	}

	public void MoveToNextStage()
	{
		ClickStageItem(m_NextStage, "ActivateStage");
	}

	public void ClickStageItem(byte index, string function)
	{
		// If the pointer already marks this stage, the named method runs at once through
		// SendMessage, and a name with no receiver is silently ignored.
		if (LanternData.m_ChoosedStage != index)
		{
			LanternData.m_ChoosedStage = index;
			// The pointer is reparented to the current page so its local position matches the
			// stage item positions.
			m_CurStagePoint.parent = m_ItemCache.ItemList[m_CurPage].transform;
			m_CurStagePoint.localScale = Vector3.one;
			Vector3 sourePos = m_ItemCache.ItemList[m_CurPage].GetCurStagePosByIndex(index);

			SpringPosition spring = SpringPosition.Begin(m_CurStagePoint.gameObject, sourePos, 10);
			spring.ignoreTimeScale = true;
			spring.eventReceiver = gameObject;
			// The spring reports to this object and calls the given method name when it arrives.
			spring.callWhenFinished = function;
		}
		else
		{
			gameObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ActivateStage()
	{
		LanternZone_StageItem item = m_ItemCache.ItemList[m_CurPage].GetCurStageItemByIndex(m_NextStage);
		if (item != null)
		{
			item.ActivateStage(m_AutoStart);
		}
		// Both values are cleared so a later click sequence does not reuse them.
		m_NextStage = 0;
		m_AutoStart = false;
	}

	public void RequestStageInfo()
	{
		AfterClickStageItem();
	}

	private void AfterClickStageItem()
	{
		m_ParticleClickEffect.Play();
		m_IsPlayingClickEffect = true;
	}

	private void Update()
	{
		// Polls each frame, and once the particles stop it requests stage info a single time.
		if (m_IsPlayingClickEffect && !m_ParticleClickEffect.isPlaying)
		{
			m_ParticleClickEffect.Stop();
			m_IsPlayingClickEffect = false;

			m_Control.RequestStageInfo();
		}
	}
	
	private void SetCurStagePoint(byte curStage, int curPage)
	{
		// An index not in the current zone falls back to the zone's first stage, which requires a
		// non-empty stage list.
		if ( false == LanternData.CheckLanternStageByIndex(curStage) )
		{
			curStage = LanternData.m_CurZoneInfo.m_StageList[0].m_StageIndex;
		}

		m_CurStagePoint.parent = m_ItemCache.ItemList[curPage].transform;
		m_CurStagePoint.localScale = Vector3.one;
		m_CurStagePoint.localPosition = m_ItemCache.ItemList[curPage].GetCurStagePosByIndex(curStage);
		LanternData.m_ChoosedStage = curStage;
	}

	private void SetBestStageEffect(int curPage)
	{
		byte bestStageIndex = LanternData.m_MyBestStage;

		LanternZone_StageItem stageItem = m_ItemCache.ItemList[curPage].GetCurStageItemByIndex(bestStageIndex);

		// The best-stage marker shows only when that stage is on the given page in main-plot mode;
		// otherwise it is parked at the panel origin and hidden.
		if (stageItem != null && LanternData.m_IsChooseMainPlot )
		{
			m_TransformBestStage.gameObject.SetActive(true);
			m_TransformBestStage.parent = m_ItemCache.ItemList[curPage].transform;
			m_TransformBestStage.localScale = Vector3.one;
			m_TransformBestStage.localPosition = m_ItemCache.ItemList[curPage].GetCurStagePosByIndex(bestStageIndex);
		}
		else
		{
			m_TransformBestStage.transform.parent = m_Panel.transform;
			m_TransformBestStage.localScale = Vector3.one;
			m_TransformBestStage.localPosition = Vector3.zero;
			m_TransformBestStage.gameObject.SetActive(false);
		}
	}

	private void MoveByPage(int page)
	{
		// Clamps to the valid range, so with 3 pages -1 becomes 0 and 5 becomes 2.
		if (page < 0)
		{
			page = 0;
		}
		if (page >= m_MaxPage)
		{
			page = m_MaxPage - 1;
		}

		if (page != m_CurPage)
		{
			m_Block.gameObject.SetActive(true);
			Vector3 dest = new Vector3(-m_Grid.CellWidth * page, 0.0f, 0.0f);
			m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, dest, 10.0f);
			m_SpringPanel.onFinished = new SpringPanel.OnFinished(FinishMove);
			// m_CurPage changes when the scroll starts, before the spring finishes.
			m_CurPage = page;
		}
		else
		{
			// The same page still runs FinishMove so a pending m_HasEffect step is carried out.
			FinishMove();
		}
	}

	private void FinishMove()
	{
		m_Block.gameObject.SetActive(false);

		// The left arrow shows only past page 0 and the right arrow only before the last page;
		// with one page both are hidden.
		m_BtnLeft.gameObject.SetActive(0 < m_CurPage);
		m_BtnRight.gameObject.SetActive(m_MaxPage - 1 > m_CurPage);

		if (m_HasEffect)
		{
			// The flag is cleared before MoveToNextStage so this continuation runs once.
			m_HasEffect = false;
			MoveToNextStage();
		}

		SetBestStageEffect(m_CurPage);
	}

	private void OnClickLeftBtn()
	{
		MoveByPage(m_CurPage - 1);
	}

	private void OnClickRightBtn()
	{
		MoveByPage(m_CurPage + 1);
	}
}
