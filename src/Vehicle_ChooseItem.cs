/*
 * Renders one cell of the vehicle choice grid. The cell shows the vehicle item's icon. If the main
 * player lacks that item type, a block sprite covers it. If the player owns it, a remaining-time
 * label appears and is refreshed every 30 seconds. UpdateVehicle fills the cell and stores the
 * owning Vehicle_ChooseWnd, and checking the cell asks that window to select the vehicle.
 * OnHideItem blanks the cell when the pool takes it back.
 */
using System;
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;

public class Vehicle_ChooseItem : DragpanelItem
{
    [SerializeField]
    GlobUI_GoodsItem m_Item = null;
    [SerializeField]
    UISprite m_SpriteBlock = null;
    [SerializeField]
    UILabel m_LabelCount = null;
    [SerializeField]
    UICheckboxExtern m_Checkbox = null;

    /// <summary>
    /// Set by UpdateVehicle. While it is null, OnCheckVehicle does nothing.
    /// </summary>
    Vehicle_ChooseWnd m_Control = null;   
    CItemBase m_ItemBase = null;
    uint m_nItemID = 0;

    //计时
    float m_fElapseTime = 0.0f;

    public override void OnHideItem()
    {
        base.OnHideItem();

        ClearVehicle();
    }

    public void UpdateVehicle(CItemBase itemInfo, Transform rootTrans, Vehicle_ChooseWnd control)
    {
        if (itemInfo != null)
        {
            m_Control = control;
            m_ItemBase = itemInfo;            

            // The radio root is detached while the check is reset, then reattached. The reused
            // cell therefore rejoins rootTrans's group unchecked.
            m_Checkbox.radioButtonRoot = null;
            m_Checkbox.CheckedInstantly = false;
            m_Checkbox.radioButtonRoot = rootTrans;
            
            m_Item.gameObject.SetActive(true);            
            m_Item.InitGlobItem(itemInfo.ItemInfo.m_nType, itemInfo.Count, itemInfo.Matune);

            //判断当前玩家是否拥有该载具
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            // Three cases. If the player owns the type, the block is hidden and the time is shown.
            // If the player does not own it, the block is shown and the label is empty. If there
            // is no main-player data, there is no block and the label is empty.
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                CItemBase mainPlayerItem = mainPlayer.RoleItem.GetItemByType(itemInfo.ItemInfo.m_nType);
                if (mainPlayerItem != null)
                {                    
                    m_SpriteBlock.gameObject.SetActive(false);                    
                    // The time comes from the list entry itemInfo, not from mainPlayerItem.
                    RefreshItemTime(m_ItemBase);
                }
                else
                {
                    m_SpriteBlock.gameObject.SetActive(true);
                    m_LabelCount.text = string.Empty;
                }
            }
            else
            {
                m_SpriteBlock.gameObject.SetActive(false);
                m_LabelCount.text = string.Empty;
            }
            
            m_nItemID = itemInfo.ItemInfo.m_nType;
            // Pre-checks the cell holding the window's current selection, so the tick survives a
            // page change or refresh. m_Control is used here without a null test.
            if (m_nItemID == m_Control.m_nCurVehicleItemID)
            {
                m_Checkbox.CheckedInstantly = true;                                
            }
        }
    }

    void Update()
    {
        // Worked example: at 65.2 s, numValue is 2, so 60 is subtracted, 5.2 remains, and the
        // label is refreshed once. Nothing refreshes while m_ItemBase is null.
        m_fElapseTime += Time.deltaTime;

        int numValue = (int)(m_fElapseTime / 30f);
        if (numValue > 0 && m_ItemBase != null)
        {
            int interval = 30 * numValue;
            m_fElapseTime -= interval;
            RefreshItemTime(m_ItemBase);
        }
    }

    /// <summary>
    /// Recomputes the label from m_nMatune as it currently stands; nothing here decrements it.
    /// </summary>
    void RefreshItemTime(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            // The Permanent marker is tested before the positive-seconds branch.
            if (itemBase.m_nMatune == (int)OperateTimeType.E_OTT_Permanent)
            {
                m_LabelCount.text = SystemTips.GetTipsContent("ItemBag_Forever");
            }
            else if (itemBase.m_nMatune > 0)
            {
                // Splits seconds into days, hours and minutes. For example, 90061 gives day 1,
                // hour 1, minute 1, and the label reads one day one hour, dropping the minutes.
                int day = itemBase.m_nMatune / (24 * 60 * 60);
                int hour = (itemBase.m_nMatune % (24 * 60 * 60)) / (60 * 60);
                int minute = (itemBase.m_nMatune % (60 * 60)) / (60);

                if (day > 0)
                {
                    m_LabelCount.text = day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    // Under a day, minutes floor at 1. For example, 30 seconds left shows 0 hours
                    // 1 minute.
                    if (minute < 1)
                    {
                        minute = 1;
                    }
                    m_LabelCount.text = hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
            else
            {
                // Zero or negative values, other than the Permanent marker, leave the label empty.
                m_LabelCount.text = string.Empty;
            }

        }
    }

    /// <summary>
    /// Returns the cell to its blank state and drops the item, so Update stops refreshing it.
    /// </summary>
    void ClearVehicle()
    {        
        m_Checkbox.radioButtonRoot = null;
        m_Checkbox.CheckedInstantly = false;

        m_Item.gameObject.SetActive(false);        
        m_SpriteBlock.gameObject.SetActive(false);        
        m_LabelCount.text = string.Empty;
                        
        m_ItemBase = null;
        m_nItemID = 0;
    }
    
    void OnCheckVehicle(bool isCheck)
    {
        // Reacts to checking only; unchecking sends nothing.
        if (isCheck && m_Control != null)
        {
            m_Control.RequestChooseVehicle(m_nItemID);
        }
    }
}
