/*
 * Gift picker panel inside the egg settings. Show stores the incoming gift as both the current
 * choice and a cached copy. It then fills the wish grid from the desire list, and the recommend
 * grid from the gift list filtered by sex. IDs with no mall goods are skipped in both grids.
 * Clicking a unit toggles the choice and refreshes both grids. Confirm reports the current choice
 * back through m_SettingCtrl.OnChooseGiftEnd, and close reports the cached copy, which discards
 * any change.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.TimeEgg;

public class TimeEggSettingGift_Ctrl : MonoBehaviour 
{
    [SerializeField]
    TimeEggSetting_Ctrl m_SettingCtrl;

    // 希望的礼物
    [SerializeField]
    TimeEggSetting_GoodsGrid m_WishGrid;

    // 推荐的礼物
    [SerializeField]
    TimeEggSetting_GoodsGrid m_RecommendGrid;

    // 蛋谁谁送的礼物Title
    [SerializeField]
    UILabel m_LabelDesire;

    // 选礼物Title
    [SerializeField]
    UILabel m_LabelGift;

    // 当前选中的礼物ID
    uint m_CurGift;

    // 展示窗口时的礼物，用于缓存
    uint m_TempGift;

    void Start()
    {
        m_LabelDesire.text = SystemTips.GetTipsContent("TimeEgg_LabelDesire");
        m_LabelGift.text = SystemTips.GetTipsContent("TimeEgg_LabelGift");
    }

    public void Show(uint gift, Sex_Type sex)
    {
        m_CurGift = gift;
        // The cached copy is what the close button reports, restoring the gift that was set when
        // the panel opened.
        m_TempGift = gift;
        gameObject.SetActive(true);
        if (m_WishGrid != null)
        {
            List<MallGood> wishList = new List<MallGood>();
            List<uint> wishs = TimeEggData.GetDesireList();
            for (int i = 0, count = wishs.Count; i < count; i++)
            {
                MallGood mg = MallGoodsData.GetMallGoods(wishs[i]);
                if (mg != null)
                {
                    wishList.Add(mg);
                }
            }
            m_WishGrid.InitGoods(wishList);
        }

        if (m_RecommendGrid != null)
        {
            List<MallGood> recommendList = new List<MallGood>();
            List<uint> recommends = TimeEggData.GetGiftList();
            for (int i = 0, count = recommends.Count; i < count; i++)
            {
                MallGood mg = MallGoodsData.GetMallGoods(recommends[i]);
                if (mg != null)
                {
                    // Goods with sex requirement None pass for either sex; other goods need to
                    // match the given sex.
                    if (mg.m_ItemInfo.m_SexNeed == Sex_Type.None || mg.m_ItemInfo.m_SexNeed == sex)
                    {
                        recommendList.Add(mg);
                    }
                }
            }
            m_RecommendGrid.InitGoods(recommendList);
        }
    }

    public bool IsChooseGoods(uint goodsID)
    {
        return goodsID == m_CurGift;
    }

    public void OnChooseGift(TimeEggSetting_GoodsUnit unit)
    {
        // Picking the already chosen goods clears the choice to 0, and any other pick replaces it.
        if (m_CurGift != unit.GoodsData.m_nType)
        {
            m_CurGift = unit.GoodsData.m_nType;
        }
        else
        {
            m_CurGift = 0;
        }

        // Both grids are refreshed because the old and new choice may sit in different grids.
        if (m_WishGrid != null)
        {
            m_WishGrid.RefreshState();
        }

        if (m_RecommendGrid != null)
        {
            m_RecommendGrid.RefreshState();
        }
    }

    void OnClickCloseBtn()
    {
        Hide();
        // Hides the panel and hands back the gift from when the panel opened, so choices made
        // since are dropped.
        ChooseGift(m_TempGift);
    }

    void OnClickConfirmBtn()
    {
        Hide();
        ChooseGift(m_CurGift);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    void ChooseGift(uint gift)
    {
        if (m_SettingCtrl != null)
        {
            m_SettingCtrl.OnChooseGiftEnd(gift);
        }
    }
}
