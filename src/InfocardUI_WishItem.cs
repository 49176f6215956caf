/*
 * One row of a wish list. SetWishItemInfo looks up the item, shows its name and asks for its icon
 * asynchronously. LoadIconFinish then shows the texture, or the default one if it is missing.
 * OnDisable releases the icon and clears m_ItemInfo, so a reused row loads again. The send and
 * wish buttons pass the item id to m_EventReciv, and clicking the row can offer to download the
 * resource package.
 */
using UnityEngine;

using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.Tips;

public class InfocardUI_WishItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_ItemName;
	[SerializeField]
	private UITexture m_ItemIcon;
	[SerializeField]
	private GameObject m_BtnGroup;
	[SerializeField]
	private Texture2D m_DefaultTexture;
	[SerializeField]
	private GameObject m_NoneRes;

	public InfocardUI_Control m_EventReciv = null;

	private uint m_ItemID = 0;
    private CItemInfo m_ItemInfo;

	void LoadIconFinish(string strKey)
	{
		Texture tex = IconLoader.GetTexture(strKey);
		if (tex != null)
		{
			m_ItemIcon.mainTexture = tex;
			m_ItemIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
		}
		else
		{			
			SetToDefaultWishIcon();
			UnityEngine.Debug.Log("InfocardUI_WishItem LoadIconFinish,There is no Texture: " + strKey);
		}
	}

	public void SetWishItemInfo(uint itemID)
	{
		//只要不存在就显示无演出效果
		bool bShow = true;

		// When the same item is already shown, the lookup and icon load are skipped and bShow
		// stays true, so m_NoneRes is hidden.
		if (m_ItemInfo == null || m_ItemID == 0 || m_ItemID != itemID)
		{
			//服饰类的道具，不是预发布状态的话，该道具不显示
			CItemInfo item = ItemDataMgr.GetByID(itemID);
			// An unknown id keeps the row's earlier name, icon and id.
			if(item != null)
			{
				m_ItemID = itemID;
				m_ItemName.text = item.m_strName;
				m_ItemInfo = item;
				IconLoader.LoadTextureAsync(m_ItemInfo.m_strIcon, LoadIconFinish);
                // With the New package type, clothing that is not marked new gets the no-resource
                // marker.
                if (CommonValue.s_PackageType == Package_Type.New && !m_ItemInfo.m_bIsNew && m_ItemInfo.IsCloth())
                {
					bShow = false;
                }
            }
		}

		if (m_NoneRes != null)
		{
			m_NoneRes.SetActive(!bShow);
		}
	}

	void OnDisable()
	{
		if(m_ItemInfo != null)
		{
			SetToDefaultWishIcon();
			// This release matches the earlier LoadTextureAsync, using the same key and callback.
			IconLoader.ReleaseTexture(m_ItemInfo.m_strIcon, LoadIconFinish);
            m_ItemInfo = null;
        }
	}

	void OnClickSendBtn()
	{
		if(m_EventReciv != null)
		{
			m_EventReciv.RequestSendItem(m_ItemID);
		}
		// The button group is hidden after a click even when no receiver is set.
		m_BtnGroup.SetActive(false);
	}

	void OnClickWishBtn()
	{
		if(m_EventReciv != null)
		{
			m_EventReciv.RequestWishItem(m_ItemID);
		}
        m_BtnGroup.SetActive(false);
    }
	
	void OnClick()
	{
        // This check does not look at IsCloth, so any item that is not new prompts for the
        // download with the New package type.
        if (m_ItemInfo != null && !m_ItemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
        {
            //提示下载资源包
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize), OnDownPackageCallBk, null);
        }
	}

	void OnDownPackageCallBk()
	{
		GlobalFunc.ShowDownloadPackage();
	}

	void SetToDefaultWishIcon()
	{
		m_ItemIcon.mainTexture = m_DefaultTexture;
		m_ItemIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
	}
}
