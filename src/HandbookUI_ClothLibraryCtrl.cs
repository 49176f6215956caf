/*
 * Drives the cloth library list. It builds a handbook seed from one of three sources: the current
 * effect, cloth-type and sort filters, a search string, or a server collect reply. It then hands
 * that seed's item list both to the grid for paging and to a linked list that the detail view
 * walks. A filter choice sets its field, refreshes the list, copies the chosen button's icon and
 * label onto the summary button, then closes the filter panel. The grid calls back into this class
 * through the handler interface, which is set in Awake and cleared on destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network;

using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Common;

public class HandbookUI_ClothLibraryCtrl : NetMonoBehaviour,IHandbookUI_LibraryHandler
{
	[SerializeField] HandbookUI_ClothLibraryGrid mGrid;
	[SerializeField] HandbookUI_DetailCtrl mDetailCtrl;
	[SerializeField] HandbookUI_FilterUI mFilterCtrl;

	// 筛选界面右侧筛选按钮
	[SerializeField] HandbookUI_FilterBtnBase mDefaultEffect;
	[SerializeField] HandbookUI_FilterBtnBase mDefaultClothType;
	[SerializeField] HandbookUI_FilterBtnBase mDefaultSort;

	[SerializeField] FilterBtn mFilterBtnEffect;

	[SerializeField] FilterBtn mFilterBtnClothType;

	[SerializeField] FilterBtn mFilterBtnSort;

	// 筛选界面右侧筛选按钮

	[SerializeField] HandbookUI_EffectFilter mEffectFilter;
	[SerializeField] HandbookUI_ClothTypeFilter mClothTypeFilter;
	[SerializeField] HandbookUI_SortFilter mSortFilter;

	[SerializeField] PlayMakerFSM m_ItemCountFSM;

	[SerializeField] GameObject[] m_FilterChk;

	[SerializeField] GameObject mLabelNoneCollect;

    EffectLevel mEffectLevel = EffectLevel.All;
    HandbookClothTypeFilter mClothType = HandbookClothTypeFilter.All;
    HandbookSortType mSortType;

	/// <summary>
	/// Mirrors the list last given to the grid, so a clicked item's node, with its neighbours, can
	/// be passed to the detail view; every grid refresh rebuilds it.
	/// </summary>
	LinkedList<CHandbookInfo> m_LinkedListHandbookInfo = new LinkedList<CHandbookInfo>();

	// Use this for initialization
	void Awake () {
		mGrid.SetHandler (this);
	}

	public override void OnDestroyEx ()
	{
		base.OnDestroyEx ();
		mGrid.SetHandler (null);
	}

	public void OnClickItem(CHandbookInfo handbookInfo)
	{
		if (handbookInfo != null) {
			// Find returns the first node equal to the item, so an item not in the current list
			// opens nothing.
			LinkedListNode<CHandbookInfo> node = m_LinkedListHandbookInfo.Find(handbookInfo);
			if (node != null) {
				mDetailCtrl.OnShow (node);
			}
		}
	}

	public void OnDragItem()
	{
		if (m_ItemCountFSM != null)
		{
			// Sends the PlayMaker event "ShowPage" to the item-count state machine on each drag;
			// an unassigned machine is skipped.
			m_ItemCountFSM.SendEvent("ShowPage");
		}
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive (bShow);

		if (bShow) {
			// Init resets all three filters to their defaults before the first refresh, so
			// reopening the panel starts from All, All and NewFront.
			Init();

			OnRefreshHandbook();
		}
	}

	void Init()
	{
		mFilterCtrl.OnInit ();

		mFilterBtnEffect.Init (mDefaultEffect);
		mFilterBtnClothType.Init (mDefaultClothType);
		mFilterBtnSort.Init (mDefaultSort);

		mEffectLevel = EffectLevel.All;

        mClothType = HandbookClothTypeFilter.All;

        mSortType = HandbookSortType.NewFront;

		mLabelNoneCollect.SetActive (false);
	}
	
    public void OnEffectFilter(HandbookUI_EffectFilterBtn btn)
    {
		mEffectLevel = btn.Level;
		mLabelNoneCollect.SetActive (false);
		OnRefreshHandbook ();

		// The summary button is updated after the refresh; showing filter type None then closes
		// the filter panel.
		mFilterBtnEffect.Init (btn);
		mFilterCtrl.OnShowFilter (HandbookUI_FilterUI.HandbookUIClothFilterType.None);
    }

    public void OnClothTypeFilter(HandbookUI_ClothTypeFilterBtn btn)
    {
        mClothType = btn.ClothType;
        mLabelNoneCollect.SetActive(false);
        OnRefreshHandbook();

        mFilterBtnClothType.Init(btn);
		mFilterCtrl.OnShowFilter (HandbookUI_FilterUI.HandbookUIClothFilterType.None);
    }

    public void OnSortFilter(HandbookUI_SortFilterBtn btn)
    {
		// Unlike the other two filter handlers it does not hide the empty-collection label itself,
		// but RefreshHandbookSeed hides it anyway.
		mSortType = btn.SortType;
		OnRefreshHandbook ();

		mFilterBtnSort.Init (btn);
		mFilterCtrl.OnShowFilter (HandbookUI_FilterUI.HandbookUIClothFilterType.None);
    }

    public void ProcSearchGoodsName(string content)
    {
        // A null or empty search string leaves the current list unchanged.
        if (!string.IsNullOrEmpty(content))
        {
            IHandbookSeed handbookSeed = new SearchHandbookSeed(content, CommonLogicData.MainPlayer.RoleAttr.IsBoy);            
            // Search results hide the filter check markers, since the list no longer follows the
            // filter choices.
            SetFilterChk(false);
            RefreshHandbookSeed(handbookSeed);
        }
    }

	void OnRefreshHandbook()
	{
		// The main player's IsBoy flag is read on every refresh and goes into the seed along with
		// the three filters.
		IHandbookSeed handbookSeed = new HandbookSeed (mEffectLevel, mClothType, mSortType, CommonLogicData.MainPlayer.RoleAttr.IsBoy);
		SetFilterChk (true);
		RefreshHandbookSeed (handbookSeed);
	}

    void RefreshHandbookSeed(IHandbookSeed seed)
    {
        mLabelNoneCollect.SetActive(false);
        List<CHandbookInfo> handbookInfoList = seed.GetHandbookInfoList();

        mGrid.RefreshGrid(handbookInfoList);
        RefreshHandbookLinkedList(handbookInfoList);
    }

	void OnClickMyCollect()
	{
		// Only sends the request; the grid changes when OnGetMyCollect receives the reply
		// registered in Start.
		RequestMyCollect ();
	}

	void OnClickClose()
	{
		Show (false);
	}

	void OnClickEffectFilter()
	{
		mFilterCtrl.OnShowFilter (HandbookUI_FilterUI.HandbookUIClothFilterType.EffectLevel);
		// Opening a filter panel preselects the current value so the panel shows the active
		// choice.
		mEffectFilter.OnInit (mEffectLevel);
	}

	void OnClickClothTypeFilter()
	{
		mFilterCtrl.OnShowFilter (HandbookUI_FilterUI.HandbookUIClothFilterType.ClothType);
		mClothTypeFilter.OnInit (mClothType);
	}

	void OnClickSortFilter()
	{
		mFilterCtrl.OnShowFilter (HandbookUI_FilterUI.HandbookUIClothFilterType.Sort);
		mSortFilter.OnInit (mSortType);
	}

    void RefreshHandbookLinkedList(List<CHandbookInfo> list)
    {
        // Clearing first keeps the linked list in the same order and size as the grid's list; an
        // empty list leaves it empty.
        m_LinkedListHandbookInfo.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            m_LinkedListHandbookInfo.AddLast(list[i]);
        }
    }

	[System.Serializable]
	class FilterBtn
	{
		[SerializeField] UISprite mSpriteIcon;
		[SerializeField] UILabel mLabelName;

		public void Init(HandbookUI_FilterBtnBase btn)
		{
			// Either display target left unassigned is skipped, but btn and its icon and label
			// must be non-null.
			if (mSpriteIcon != null)
			{
				mSpriteIcon.spriteName = btn.SpriteIcon.spriteName;
			}

			if (mLabelName != null)
			{
				mLabelName.text = btn.LabelName.text;
			}
		}
	}

	void SetFilterChk(bool show)
	{
		for (int i = 0; i < m_FilterChk.Length; ++i) {
			m_FilterChk [i].SetActive (show);
		}
	}

	void Start ()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMyCollectHandbook, new NetMsgProcessor(OnGetMyCollect));
	}

	void RequestMyCollect()
	{
		var msg = new GameMsg_C2S_RequestMyCollectHandbook ();
		NetworkMgr.SendMsg (msg);
		// Starts waiting on the reply message type after the request is sent.
		MsgWaitControl.StartWaiting (GameMsgType.MSG_S2C_RequestMyCollectHandbook);
	}
	
	void OnGetMyCollect(GameMsgBase msg)
	{
		// A message of another type makes getCollect null and is ignored.
		var getCollect = msg as GameMsg_S2C_RequestMyCollectHandbook;
		if (getCollect != null) {
			IHandbookSeed collect = new CollectHandbookSeed(getCollect.mListCollectHandbook);
			List<CHandbookInfo> infoList = collect.GetHandbookInfoList ();
			mGrid.RefreshGrid (infoList);
			RefreshHandbookLinkedList (infoList);
			// The empty-collection label shows only when the server list is empty; filter markers
			// are hidden as for a search.
			mLabelNoneCollect.SetActive (getCollect.mListCollectHandbook.Count == 0);
			SetFilterChk (false);
		}
	}
	
}
