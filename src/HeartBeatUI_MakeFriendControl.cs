/*
 * Shows a prompt to befriend a player. The caller passes a HeartBeatMakeFriendData as the window's
 * ExData, the name is drawn in its VIP color, and confirming requests the friendship unless that
 * player is already listed. The window closes on confirm or cancel.
 */
using UnityEngine;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Friend;

/// <summary>
/// Plain carrier of the fields that OnConfirmClick copies into a FriendInfo.
/// </summary>
public class HeartBeatMakeFriendData
{
    public string m_FriendName = string.Empty;
    public uint m_FriendID = 0;
    public byte m_FriendSex = 0;
    public bool m_IsVip = false;
    public ushort m_VipLev = 0;
}

public class HeartBeatUI_MakeFriendControl : UIWnd
{
    [SerializeField]
    UILabel m_RoleName;

    HeartBeatMakeFriendData m_FriendData;

    void Start()
    {
        // Registered once when the component starts, and each reply is passed to the shared
        // GlobalFunc handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_FriendData = (HeartBeatMakeFriendData)wndData.ExData;
            m_RoleName.text = m_FriendData.m_FriendName;

            ushort vipLev = 0;
            // A VIP level is used only when the player is also flagged as VIP, so a non-VIP with
            // level 3 gets the level 0 color.
            if (m_FriendData.m_IsVip && m_FriendData.m_VipLev > 0)
            {
                vipLev = m_FriendData.m_VipLev;
            }

            m_RoleName.color = VIPData.GetVIPNameColor(vipLev);
        }

        // Base handling runs after the data has been applied.
        base.OnShowWnd(wndData);
    }

    void OnClickViewBtn()
    {
        MainLogic.RequestViewInfocard(m_FriendData.m_FriendID);
    }

	void OnConfirmClick()
	{
        // Both branches reach the close below, so an existing friend sees only the tip and no
        // request is sent.
        if (!FriendData.IsInFriendList(m_FriendData.m_FriendID))
        {
            FriendInfo friendInfo = new FriendInfo();
        
            friendInfo.m_nRoleID = m_FriendData.m_FriendID;
            friendInfo.m_strRoleName = m_FriendData.m_FriendName;
            friendInfo.m_nSex = m_FriendData.m_FriendSex;
            friendInfo.m_bIsVIP = m_FriendData.m_IsVip;
            friendInfo.m_nVIPLevel = m_FriendData.m_VipLev;

            MainLogic.RequestAddFriend(friendInfo);
        }
        else
        {
            string tips = SystemTips.GetTipsContent("HeartBeat_FriendAlready");
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }

        UIMgr.HideUI(UIID);
	}

	void OnClickCancelBtn()
    {
        UIMgr.HideUI(UIID);
    }

    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }
}
