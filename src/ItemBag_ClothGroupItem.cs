/*
 * One row of the outfit-group grid. The grid calls OnCellCreate with the attached data, OnCellAdd
 * when the row is added, and OnCellShow with a ClothGroupInfo each time the row is drawn. A row is
 * locked, shown by its lock icon and blocker, when the group needs a VIP level the main player
 * lacks. Selecting the row and renaming the group are passed on to ItemBag_ClothGroup.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class ItemBag_ClothGroupItem : MonoBehaviour
{
    [SerializeField] private UILabel m_GroupID;

    [SerializeField] private UIInput m_GroupName;

    [SerializeField] private UISprite m_LockIcon;

    [SerializeField] private UISprite m_VipIcon;

    [SerializeField] private BoxCollider m_Block;

    [SerializeField] private UIDragPanelContents[] m_Contents;

    private ItemBag_ClothGroup m_Control;

    private ClothGroupInfo m_ClothGroupInfo;

    private byte m_nClothGroupID;

    private string m_strClothGroupName = string.Empty;

    private bool m_bIsLock;

    private void SetClothGroupItem(ClothGroupInfo info)
    {
        m_GroupID.text = info.m_nGroupID.ToString();
        
        m_GroupName.text = info.m_strGroupName;

        // Example: with a required level of 3, a VIP player at level 2 or a non-VIP player is
        // locked, a VIP at level 3 is not, and a requirement of 0 never locks.
        if (info.m_nVipLevReq > 0)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer.RoleAttr.IsVIP && mainPlayer.RoleAttr.VIPLevel >= info.m_nVipLevReq)
            {
                m_bIsLock = false;
                m_LockIcon.gameObject.SetActive(false);
                m_Block.gameObject.SetActive(false);
            }
            else
            {
                m_bIsLock = true;
                m_LockIcon.gameObject.SetActive(true);
                m_Block.gameObject.SetActive(true);
            }
        }
        else
        {
            m_bIsLock = false;
            m_LockIcon.gameObject.SetActive(false);
            m_Block.gameObject.SetActive(false);
        }

        //Vipicon显示
        if (info.m_nVipLevReq > 0)
        {
            m_VipIcon.gameObject.SetActive(true);
            // The icon sprite name comes from the required level, so level 3 gives "vip_3"; the
            // scale is then fitted to that sprite.
            m_VipIcon.spriteName = "vip_" + info.m_nVipLevReq.ToString();
            m_VipIcon.transform.localScale = GlobalFunc.SpriteScale(m_VipIcon.atlas, m_VipIcon.spriteName);
        }
        else
        {
            m_VipIcon.gameObject.SetActive(false);
        }
    
        // These cached values let OnCellShow skip redrawing a row that has not changed.
        m_ClothGroupInfo = info;
        m_nClothGroupID = info.m_nGroupID;
        m_strClothGroupName = info.m_strGroupName;
    }

    void OnCellCreate(List<System.Object> attachData)
    {
        // The index order matches the order of the AttachData calls in
        // ItemBag_ClothGroupList.Awake.
        m_Control = (ItemBag_ClothGroup)attachData[0];

        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];

        int length = m_Contents.Length;
        for (int i = 0; i < length; i++)
        {
            m_Contents[i].draggablePanel = dragPanel;
        }
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        ClothGroupInfo info = (ClothGroupInfo)refreshData;
        if(info != null)
        {
            //是否锁住的条件
            bool isLock = false;
            // The lock rule here repeats the one in SetClothGroupItem, so the two must be kept the
            // same.
            if (info.m_nVipLevReq > 0)
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer.RoleAttr.IsVIP && mainPlayer.RoleAttr.VIPLevel >= info.m_nVipLevReq)
                {
                    isLock = false;
                    
                }
                else
                {
                    isLock = true;
                }
            }


            // The info is compared by reference. Because the input's text is compared too, a
            // redraw puts the name back over any text typed but not sent.
            if (m_ClothGroupInfo == null || m_ClothGroupInfo != info
                || m_nClothGroupID != info.m_nGroupID
                || !m_strClothGroupName.Equals(info.m_strGroupName)
                || !m_GroupName.text.Equals(info.m_strGroupName)
                || !m_bIsLock.Equals(isLock))
            {
                SetClothGroupItem(info);

            }
        }
    }

    void OnSelectClothGroup()
    {
        m_Control.SelectClothGroup(m_nClothGroupID);
    }

    void OnFinishInput()
    {
        // An emptied name goes back to the old name, and no request is sent.
        if (m_GroupName.text.Length == 0)
        {
            m_GroupName.text = m_strClothGroupName;
        }

        if (!m_GroupName.text.Equals(m_strClothGroupName))
        {
            // m_strClothGroupName is not changed here; it takes the new name when OnCellShow next
            // gets an info whose name differs.
            m_Control.UpdateClothGroupName(m_nClothGroupID, m_GroupName.text);
        }
    }
}
