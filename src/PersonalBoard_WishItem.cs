/*
 * Displays one wished-for item in a personal wish list: its name, an icon loaded asynchronously, a
 * marker when the item's resources are not in the installed package, and cloth-effect level
 * badges. SetWishItemInfo fills the entry from static item data and skips reloading when the same
 * item ID is already shown. OnHideItem clears the entry and releases the icon texture with the
 * same key and callback used to load it. A click either shows a buy button through the PlayMaker
 * FSM or offers a package download. Buy and delete requests go to the PersonalBoard_WishControl
 * handed to SetWishItemInfo, and a delete is confirmed in a yes/no box first.
 */
using System.Runtime.CompilerServices;
using LoveDance.Client;
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.Tips;
using UnityEngine;

public class PersonalBoard_WishItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelItemName;
    [SerializeField]
    private UITexture m_SpriteIcon;
    [SerializeField]
    private Texture2D m_DefaultTexture;
    [SerializeField]
    private PlayMakerFSM m_FsmWishItem;
    [SerializeField]
    private GameObject m_GoNoneRes;
    [SerializeField]
    private GameObject m_GoEffect;
    [SerializeField]
    private UISprite m_SpriteEffectType;
    [SerializeField]
    private UISprite m_SpriteEffectLevel;
    /// <summary>
    /// Replaced on every SetWishItemInfo call; while it is null, buy and delete send no request.
    /// </summary>
    private PersonalBoard_WishControl m_WishControl;
    private uint m_nItemID;
    private LoveDance.Client.Data.Item.CItemInfo m_ItemInfo;
    /// <summary>
    /// True when the item's resources are available. It is cleared for cloth items not flagged new
    /// when the package type is New.
    /// </summary>
    private bool m_bHasRes;
    /// <summary>
    /// Icon key used to load the texture and later to release it, so it must not change between
    /// those two calls.
    /// </summary>
    private string m_strAtlasName = string.Empty;

    public override void OnHideItem()
    {
        // Resetting on hide makes a reused instance reload its data on the next SetWishItemInfo
        // call.
        this.ClesrWishItem();
    }

    /// <summary>
    /// Callback for IconLoader.LoadTextureAsync; when the key gives no texture, the default icon is
    /// shown instead.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture textureIcon = IconLoader.GetTexture(strKey);
        if (textureIcon != null)
        {
            this.m_SpriteIcon.mainTexture = textureIcon;
            this.m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(textureIcon);
        }
        else
        {
            this.SetToDefaultWishIcon();
            Debug.Log("PersonalBoard_WishItem LoadIconFinish, There is no texture : " + strKey);
        }
    }

    public void SetWishItemInfo(uint itemID, PersonalBoard_WishControl control)
    {
        this.m_WishControl = control;
        // Assumed available at first; only the cloth check inside the load branch can clear it.
        this.m_bHasRes = true;
        // Reloads only when nothing is loaded or the ID differs. For example, calling twice with
        // ID 5 loads the icon once, and the second call only refreshes the no-resource marker and
        // the badges.
        if ((this.m_ItemInfo == null) || ((this.m_nItemID == 0) || (this.m_nItemID != itemID)))
        {
            // When the ID is not in static data, the name, icon and cached ID keep their previous
            // values.
            LoveDance.Client.Data.Item.CItemInfo item = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(itemID);
            if (item != null)
            {
                this.m_LabelItemName.text = item.m_strName;
                this.m_strAtlasName = item.m_strIcon;
                // The key is stored before the async load so ClesrWishItem can release it later
                // with a matching callback.
                IconLoader.LoadTextureAsync(this.m_strAtlasName, new Callback<string>(this.LoadIconFinish));
                this.m_nItemID = itemID;
                this.m_ItemInfo = item;
                if ((CommonValue.s_PackageType == Package_Type.New) && (!this.m_ItemInfo.m_bIsNew && this.m_ItemInfo.IsCloth()))
                {
                    this.m_bHasRes = false;
                }
            }
        }
        if (this.m_GoNoneRes != null)
        {
            this.m_GoNoneRes.SetActive(!this.m_bHasRes);
        }
        // Badges are refreshed on every call, even when the item is unchanged.
        this.RefreshClothEffect(itemID);
    }

    private void ClesrWishItem()
    {
        // A zero ID forces the next SetWishItemInfo call to reload.
        this.m_nItemID = 0;
        this.m_bHasRes = false;
        // A release is only made when an item was loaded, because an icon request is only made in
        // that case.
        if (this.m_ItemInfo != null)
        {
            this.SetToDefaultWishIcon();
            IconLoader.ReleaseTexture(this.m_strAtlasName, new Callback<string>(this.LoadIconFinish));
            this.m_ItemInfo = null;
        }
        this.m_strAtlasName = string.Empty;
    }

    /// <summary>
    /// With resources available, the FSM shows the buy button. Otherwise the player is asked to
    /// download the package, and GlobalValue.PackageSize is passed into the tips text.
    /// </summary>
    private void OnClickItem()
    {
        if (this.m_bHasRes)
        {
            this.m_FsmWishItem.SendEvent("ShowBuyBtn");
        }
        else
        {
            string tipsContent = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize });
            TipsBoxMgr.ShowYesNoTipsBox(tipsContent, new CallBKNoData(this.DoDownLoadPackage), null);
        }
    }

    private void DoDownLoadPackage()
    {
        GlobalFunc.ShowDownloadPackage();
    }

    /// <summary>
    /// Requests the purchase of the current ID. The buy button is hidden through the FSM even when
    /// no control is set.
    /// </summary>
    private void OnClickBuyBtn()
    {
        if (this.m_WishControl != null)
        {
            this.m_WishControl.RequestBuyItem(this.m_nItemID);
        }
        this.m_FsmWishItem.SendEvent("HideBuyBtn");
    }

    /// <summary>
    /// Deletion waits for the confirmation box; DoDeleteWishItem is passed as its callback.
    /// </summary>
    private void OnClickDeleteBtn()
    {
        string tipsContent = SystemTips.GetTipsContent("MyWish_ConfirmDelete");
        TipsBoxMgr.ShowYesNoTipsBox(tipsContent, new CallBKNoData(this.DoDeleteWishItem), null);
    }

    private void DoDeleteWishItem()
    {
        if (this.m_WishControl != null)
        {
            this.m_WishControl.RequestDeleteItem(this.m_nItemID);
        }
    }

    private void SetToDefaultWishIcon()
    {
        this.m_SpriteIcon.mainTexture = this.m_DefaultTexture;
        this.m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(this.m_DefaultTexture);
    }

    /// <summary>
    /// For a cloth item, the level comes from its cloth effect and the type sprite is the star
    /// sprite. For a seal-expandable item, the level and part sprite come from the seal info looked
    /// up by item type. A level of 0 hides the effect node; this happens for an unknown item,
    /// missing effect info or any other item kind.
    /// </summary>
    private void RefreshClothEffect(uint itemId)
    {
        ushort level = 0;
        string spriteName = string.Empty;
        LoveDance.Client.Data.Item.CItemInfo byID = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(itemId);
        if (byID != null)
        {
            if (byID.IsCloth())
            {
                ClothEffectInfo info = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(byID.m_nClothEffect);
                if (info != null)
                {
                    level = info.m_Level;
                }
                // Set even when no effect info was found; the level then stays 0 and the badges
                // stay hidden.
                spriteName = "dengji_xing";
            }
            else if (byID.IsEffectSealExpandable())
            {
                ClothEffectSealInfo info2 = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(byID.m_nType);
                if (info2 != null)
                {
                    level = info2.Level;
                    spriteName = ClothEffectData.GetSealPartSpriteName(info2.ClothType);
                }
            }
        }
        if (this.m_GoEffect != null)
        {
            this.m_GoEffect.SetActive(level != 0);
        }
        if (level != 0)
        {
            if (this.m_SpriteEffectLevel != null)
            {
                // For example, level 3 uses the sprite "fys_3".
                string str2 = "fys_" + level;
                this.m_SpriteEffectLevel.spriteName = str2;
                this.m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(this.m_SpriteEffectLevel.atlas, str2);
            }
            if (this.m_SpriteEffectType != null)
            {
                this.m_SpriteEffectType.spriteName = spriteName;
                this.m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(this.m_SpriteEffectType.atlas, spriteName);
            }
        }
    }
}
