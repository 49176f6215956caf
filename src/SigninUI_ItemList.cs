/*
 * Builds and tracks the day items of the sign-in grid, taking them from a DragpanelItemCache
 * created on first use from the prefab, grid and offset. InitItemList empties the cache and takes
 * one item for each SigninParam. It sets each item's reward display and state, and marks the item
 * in the Sign state as the current day, with the clip range in which its sign effect stays
 * visible. RefreshCurSigninEffect checks the clipping panel's y position against that range on
 * each drag, and the control calls UpdateItemById and ClearCurSigninItem after a successful sign.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network.SignIn;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Logic.Signin;
/// <summary>
/// The list of the signin UI item
/// </summary>
public class SigninUI_ItemList : MonoBehaviour {

    // umg variables
    [SerializeField] private SigninUI_Control m_UIControl = null;
    [SerializeField] private UISimpleGrid m_ItemsGrid = null;
    [SerializeField] private GameObject m_Preb = null;
    [SerializeField] private Vector3 m_Offset = Vector3.zero;

    // clipping panel CameraNGUI->UIRoot
    [SerializeField] private UIPanel m_ClippingPanel = null;

    // self variables
    private DragpanelItemCache<SigninUI_DayItem> m_DayItemsCache = null;

    /// <summary>
    /// Created on first access and reused after that; DestroyAllItem resets it rather than
    /// replacing it.
    /// </summary>
    private DragpanelItemCache<SigninUI_DayItem> DayItemsCache
    {
        get
        {
            if (m_DayItemsCache == null)
            {
                m_DayItemsCache = new DragpanelItemCache<SigninUI_DayItem>(m_Preb, m_ItemsGrid, m_Offset);
            }
            return m_DayItemsCache;
        }

    }
    private SigninUI_DayItem m_CurDayItem = null;
    /// <summary>
    /// Range of the clipping panel's local y in which the current day's sign effect is shown, set
    /// by SetClipY.
    /// </summary>
    private float m_ClipMaxY = 0.0f;
    private float m_ClipMinY = 0.0f;

    // If drags the item list, auto refreshs the already signed tag.
    void OnDrag( Vector2 v )
    {
        RefreshCurSigninEffect();
    }

    public void RefreshCurSigninEffect()
    {
        if (m_CurDayItem != null)
        {
            float nowClipY = m_ClippingPanel.transform.localPosition.y;
            
            // Both bounds are exclusive, so a position equal to either one hides the effect.
            bool isShow = nowClipY < m_ClipMaxY && nowClipY > m_ClipMinY;

            m_CurDayItem.IsShowSigninEffect = isShow;
        }
    }

    // Init the item of the list by using parameter
    public void InitItemList( List<SigninParam> dailyAward )
    {
        // Items from earlier calls go back to the cache first, so repeated calls do not stack
        // items.
        DestroyAllItem();
        SigninParam awardItem = null;
        SigninRewardType type = SigninRewardType.None;
        SigninState state = SigninState.None;
        for( int i = 0; i < dailyAward.Count; ++i )
        {
            awardItem = dailyAward[i];
            if (awardItem != null && awardItem.m_Item != null)
            {
                type = awardItem.m_RewardType;
                state = awardItem.m_SigninState;
                SigninUI_DayItem dayItem = DayItemsCache.OccupyItem();
                if (dayItem != null)
                {
                    GlobUI_GoodsItem globItem = dayItem.gameObject.GetComponent<GlobUI_GoodsItem>();
                    if (globItem != null)
                    {
                        if (type == SigninRewardType.Cloth)
                        {
                            // Item rewards show the item id, count and lifetime in seconds.
                            globItem.InitGlobItem(awardItem.m_Item.m_nItemID, awardItem.m_Item.m_nCount, awardItem.m_Item.m_nMatune);
                        }
                        else if (type == SigninRewardType.Prop)
                        {
                            globItem.InitGlobItem(awardItem.m_Item.m_nItemID, awardItem.m_Item.m_nCount, awardItem.m_Item.m_nMatune);
                        }
                        else if (type == SigninRewardType.Money)
                        {
                            globItem.InitMoney((int)awardItem.m_nMoney);
                        }
                        else if (type == SigninRewardType.BindCoin)
                        {
                            globItem.InitMbindcoin((int)awardItem.m_nBindCoin);
                        }
                        else if (type == SigninRewardType.None)
                        {
                            Debug.LogError("ID;" + i + ",reward is empty, please check server.");
                        }
                        else if (type == SigninRewardType.Error)
                        {
                            Debug.LogError("ID;" + i + ",reward type more than one kind, please check server.");
                        }
                        else
                        {
                            Debug.LogError("ID;" + i + ",reward type is error, please check server.");
                        }
                        if (dayItem != null)
                        {
                            // The list index i becomes the item's id, which RequestSign later uses
                            // to read m_SigninParamList.
                            dayItem.InitItem(i, awardItem, m_UIControl);
                        }
                    }
                    else
                    {
                        Debug.LogError("SigninUI_ItemList.InitItemList.item can not be null");
                    }
                    // If several entries are in the Sign state, the last one becomes the current
                    // day.
                    if (state == SigninState.Sign)
                    {
                        m_CurDayItem = dayItem;
                        SetClipY();
                    }
                }
                else
                {
                    Debug.LogError("SigninUI_ItemList.InitItemList.dayItem can't be null");
                }

            }
            else
            {
                Debug.LogError("Award is null, please check Sign ID" + i);
            }
        }
    }

    // Clears the sign from already state to last signed state. Because we caculate the al
    //ready signed days by the Item Cache,
    // so we need to refresh the current signed when you receive the sign award.
    public void ClearCurSigninItem()
    {
        m_CurDayItem = null;
    }

    public void UpdateItemById( int itemId, SigninState state)
    {
        // Reads the field directly, so the cache must already exist from InitItemList or
        // DestroyAllItem.
        List<SigninUI_DayItem> it = m_DayItemsCache.ItemList;
        if (itemId < it.Count && itemId >= 0)
        {
            it[itemId].UpdateTags(state);
        }
        else
        {
            Debug.LogError("Index of Signin Item is out of range. Id:" + itemId + ", Count:"
                + it.Count);
        }
    }

    public void DestroyAllItem()
    {
        DayItemsCache.ResetCache();
    }

    /// <summary>
    /// Derives the scroll range for the current day's row: extraHeight is the margin above the
    /// first row, totalVisibleLine the rows that fit below it, and extraOffsetFinal the leftover
    /// partial row. Example: a 400 panel, 100 cells and offset y 0 give extraHeight 150,
    /// totalVisibleLine 2 and extraOffsetFinal 50; with 14 days signed the row is 2, so the max is
    /// 350 and the min is 100 - 50 = 50.
    /// </summary>
    private void SetClipY()
    {
        // Row of the next day to sign: full weeks already signed.
        uint nTotalVisible = LoveDance.Client.Logic.Signin.SigninData.AlreadySigned / 7;
        float panelHeight = m_ClippingPanel.clipRange.w;
        float gridHeight = m_ItemsGrid.CellHeight;
        float extraOffset = m_Offset.y;
        float extraHeight = (panelHeight - gridHeight) / 2 - extraOffset;

        int totalVisibleLine = (int)((panelHeight - extraHeight) / gridHeight);

        float extraOffsetFinal = panelHeight - extraHeight - totalVisibleLine * gridHeight;

        m_ClipMaxY = nTotalVisible * gridHeight + extraHeight;
        m_ClipMinY = (nTotalVisible - totalVisibleLine + 1) * gridHeight - extraOffsetFinal;
    }
}
