/*
 * The outfit-group panel of the bag. It shows the current group ID and sends select, rename and
 * save requests to the server. It drives a PlayMaker FSM through its "OnClick" event. While
 * enabled, it listens for "ClothGroup_SelectGroup" to refresh the fitting view and the label, and
 * for "ClothGroup_ChangeGroupName" to redraw the group list.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothGroup;

public class ItemBag_ClothGroup : MonoBehaviour
{
    [SerializeField] private PlayMakerFSM m_FSM;

    [SerializeField] private ItemBagControl m_ItemBagControl;

    [SerializeField] private ItemBag_ClothGroupList m_ClothGroupList;

    [SerializeField] private UILabel m_CurrentGroupID;

    public void InitCurrentGroup()
    {
        m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();
    }

    public void SelectClothGroup()
    {
        // The coroutine runs on the MainCoroutine object rather than this one, so disabling this
        // panel does not stop it.
        MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagControl.Fitting.RefreshCloth());

        // Reads ClothGroupData, which must already hold the newly selected group when this message
        // arrives.
        m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();

        m_FSM.SendEvent("OnClick");
    }

    public void RefreshClothGroupList()
    {
        m_ClothGroupList.RefreshClothGroupList();
    }

    public void SelectClothGroup(byte groupid)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        // A transformed player, with a nonzero TransformID, cannot change groups, and no request
        // is sent.
        if (mainPlayer != null && mainPlayer.RoleAttr.TransformID != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
            return;
        }


        // Picking the group already in use sends nothing and just fires the FSM event.
        if (groupid != ClothGroupData.m_nCurrentGroupID)
        {


            NetworkMgr.SendMsg(new GameMsg_C2S_SelectClothGroup() { m_nSelectGroup = groupid });

            // Waits for the server's select-group reply.
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SelectClothGroupRes);
        }
        else
        {
            m_FSM.SendEvent("OnClick");
        }
    }

    public void UpdateClothGroupName(byte groupid, string groupname)
    {
        // Only sends the request; neither ClothGroupData nor the list is changed here.
        NetworkMgr.SendMsg(new GameMsg_C2S_UpdateClothGroupName() { m_nUpdateGroup = groupid, m_strNewName = groupname });
    }

    private void OnClickSaveClothGroupBtn()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer == null)
        {
            Debug.LogError("ItemBag_ClothGroup OnClickSaveClothGroupBtn, PlayerBase can not be null.");
            return;
        }

        // Saving, like selecting, is refused while the player is transformed.
        if (mainPlayer.RoleAttr.TransformID != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
            return;
        }

        Dictionary<ItemCloth_Type, CEquipItem> dic = m_ItemBagControl.Fitting.FittingCloths;

        List<ClothGroupItemInfo> listClothItem = new List<ClothGroupItemInfo>();

        foreach (var item in dic)
        {
            // Empty slots are skipped, so each saved entry pairs a slot, as a byte, with the item
            // type worn in it.
            if (item.Value != null)
            {
                ClothGroupItemInfo itemInfo = new ClothGroupItemInfo();
                itemInfo.m_nType = (byte)item.Key;
                itemInfo.m_nItemID = item.Value.ItemInfo.m_nType;

                listClothItem.Add(itemInfo);
            }
        }

        // The outfit is saved under the current group ID.
        NetworkMgr.SendMsg(new GameMsg_C2S_UpdateClothGroup()
        {
            m_nUpdateGroup = ClothGroupData.m_nCurrentGroupID,
            m_listClothItem = listClothItem
        });
        // Tells any quest listener that quest function 9 is done; sending works even with no listener.
        Messenger<uint>.Broadcast("QuestFunction", 9u, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void OnClickClothGroupBtn()
    {
        m_ClothGroupList.InitClothGroupList();
    }

    void OnEnable()
    {
        // Each listener added here is removed in OnDisable, so messages are handled only while the
        // panel is enabled.
        Messenger.AddListener("ClothGroup_SelectGroup", SelectClothGroup);
        Messenger.AddListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("ClothGroup_SelectGroup", SelectClothGroup);
        Messenger.RemoveListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
    }
}
