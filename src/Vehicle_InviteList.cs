/*
 * Fills the invite panel from a friend list. Each SetInviteList call resets the pooled rows, takes
 * one row for each non-null friend, and then resets the drag panel's scroll position.
 * ClearInviteList only resets the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Vehicle;


    public class Vehicle_InviteList : MonoBehaviour
    {
        [SerializeField]
        Vehicle_InviteWnd m_Control = null;
        [SerializeField]
        UIDraggablePanel m_DragPanel = null;
        [SerializeField]
        UISimpleGrid m_SimpleGrid = null;
        [SerializeField]
        Vector3 m_VectShifting = Vector3.zero;
        [SerializeField]
        GameObject m_GoPrefab = null;

        DragpanelItemCache<Vehicle_InviteItem> m_ItemCache;

        public void SetInviteList(List<FriendInfo> inviteList, int multiCount)
        {
            if (m_ItemCache == null)
            {
                // Created on the first call, then reused.
                m_ItemCache = new DragpanelItemCache<Vehicle_InviteItem>(m_GoPrefab, m_SimpleGrid, m_VectShifting);
            }
            m_ItemCache.ResetCache();

            for (int i = 0; i < inviteList.Count; ++i)
            {
                FriendInfo itemInfo = inviteList[i];
                // Null entries get no row, so row count can be smaller than the list.
                if (itemInfo!= null)
                {
                    Vehicle_InviteItem cell = m_ItemCache.OccupyItem();

                    if (cell != null)
                    {
                        // This list's transform is the shared group root, so multiCount limits
                        // checks across all rows.
                        cell.SetInviteItem( itemInfo, m_Control, transform, multiCount );
                    }
                }
            }
            // The scroll position is reset after the rows are placed, so the panel starts at the
            // top of the new content.
            m_DragPanel.ResetPosition();
        }

        public void ClearInviteList()
        {
            if (m_ItemCache != null)
            {
                m_ItemCache.ResetCache();
            }
        }
    }
