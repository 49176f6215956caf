/*
 * Holds the current handbook item list for an overlapped paging grid and exposes it to the page
 * cells, which read InfoList and TotalGoodsCount when they fill themselves. RefreshGrid copies a
 * new list in, then either builds the grid the first time or re-initialises it.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Handbook;

public class HandbookUI_ClothLibraryGrid : MonoBehaviour
{
	[SerializeField]
	private UIOverlappedGrid mOverlappedGrid;

	public IHandbookUI_LibraryHandler Handbook_ClothLibraryHandler {
		get;
		private set;
	}

	List<CHandbookInfo> mInfoList = new List<CHandbookInfo>();

	bool mHasInited = false;

	public bool Loading {
		// Setting Loading shows or hides both the spinner and the input-blocking collider; a
		// missing one only logs a warning.
		set {
			if (mLoadingAni != null) {
				mLoadingAni.gameObject.SetActive (value);
			} else {
				Debug.LogWarning ("Can not find mall goods loading animation");
			}
			
			if (mLoadingBlock != null) {
				mLoadingBlock.gameObject.SetActive (value);
			} else {
				Debug.LogWarning ("Can not find mall goods loading Block");
			}
		}
	}

	public int TotalGoodsCount {
		get {
			return mInfoList.Count;
		}
	}

	public List<CHandbookInfo> InfoList
    {
        get
        {
			return mInfoList;
        }
    }

	[SerializeField]
	private UISprite mLoadingAni;
	[SerializeField]
	private BoxCollider mLoadingBlock;

	[SerializeField]
	private UILabel mLabelPage;

	void Awake()
	{
		Loading = false;
	}

    public void RefreshGrid(List<CHandbookInfo> infoList)
    {
        StoreNewGoodsList(infoList);
        // Only the first refresh calls InitGrid with 2; later refreshes re-initialise the existing
        // grid.
        if (!mHasInited)
        {
            mHasInited = true;
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

	public void SetHandler(IHandbookUI_LibraryHandler handler)
	{
		Handbook_ClothLibraryHandler = handler;
	}

	void StoreNewGoodsList(List<CHandbookInfo> infoList)
	{
		// The caller's list is copied, not kept, so later changes to that list don't reach the
		// grid.
		mInfoList.Clear ();

		mInfoList.AddRange (infoList);
	}

	void InitList(int nPage)
	{
		mOverlappedGrid.InitGrid(nPage);
	}

	public void ReInitList()
	{
		mOverlappedGrid.ReInitGrid ();
	}

	public void UpdatePageLabel(int curPage, int totalPage)
	{
		// curPage is zero-based, so page 0 of 3 displays "1/3".
		mLabelPage.text = string.Format("{0}/{1}", curPage + 1, totalPage);
	}
}
