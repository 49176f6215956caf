/*
 * Shows one handbook item in a drag panel slot. InitItem looks up the item's static data, sets its
 * name and starts an async icon load; LoadIconFinish then applies the texture or falls back to the
 * default one. Clicks and drags are forwarded to the library handler given by the owning unit.
 */
using UnityEngine;
using LoveDance.Client.Data.Item;

using LoveDance.Client.Data;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Common;

public class HandbookUI_ClothLibraryItem : DragpanelItem {
	[SerializeField]
	private UILabel mLabelName;

	[SerializeField]
	private UITexture mSpriteIcon;

	[SerializeField]
	private Texture2D mDefaultTexture;

	IHandbookUI_LibraryHandler mLibraryHandler;

	CHandbookInfo mHandbookInfo;

	string mIcon;

	void LoadIconFinish(string strKey)
	{
		Texture iconTex = IconLoader.GetTexture (strKey);
		if (iconTex != null) {
			mSpriteIcon.mainTexture = iconTex;
			mSpriteIcon.transform.localScale = CommonFunc.GetTextureScale(iconTex);
		} else {
			// load icon failed, set to default icon
			SetToDefaultItem();
			Debug.Log("HandbookUI_ClothLibraryItem LoadIconFinish, there is no Icon : " + strKey);
		}
	}

	public void InitItem(CHandbookInfo info)
	{
		mHandbookInfo = info;
		CItemInfo itemInfo = ItemDataMgr.GetByID(info.mItemType);
		// If no item data is found, the name and icon are left as they were.
		if (itemInfo != null)
		{
			mIcon = itemInfo.m_strIcon;
			mLabelName.text = itemInfo.m_strName;
			if (mSpriteIcon != null)
			{
				IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
			}
		}
	}

	public void SetHandbook_LibraryHandler(IHandbookUI_LibraryHandler ctrl)
	{
		mLibraryHandler = ctrl;
		// Marks the item as initialised so the unit's cache loop does not assign the handler
		// again.
		m_HasInit = true;
	}

	public void DestroyItem()
	{
		// Only an item holding info resets and releases its icon, so a second call or a call on an
		// unused item does nothing.
		if (mHandbookInfo != null) {
			SetToDefaultItem();
			// Releases by the stored icon key with the same callback used for loading.
			IconLoader.ReleaseTexture(mIcon, LoadIconFinish);
			mHandbookInfo = null;
			mIcon = null;
		}
	}
	
	public void RefreshItem()
	{
	}
	
	void SetToDefaultItem()
	{
		mSpriteIcon.mainTexture = mDefaultTexture;
		mSpriteIcon.transform.localScale = CommonFunc.GetTextureScale(mDefaultTexture);
	}

	void OnDestroy()
	{
		DestroyItem();
	}

	void OnClickEvent()
	{
		if (mLibraryHandler != null) {
			mLibraryHandler.OnClickItem(mHandbookInfo);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (mLibraryHandler != null)
		{
			mLibraryHandler.OnDragItem();
		}
	}
}
