/*
 * Keeps two lists of players to invite, the friends with the invite type that came with them and
 * the players the server picked, and shows the names of one list in a single label, one per line.
 * The tab clicks switch which list is shown. The invite button sends the role ids of the shown
 * list up through every parent object. Both lists should be set before InitInvite, which chooses
 * the list shown first.
 */
using System.Collections.Generic;
using System.Text;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;
using UnityEngine;

/// <summary>
/// Inviting players: the friends, or players the server picked; the invite goes to the screen
/// that owns the panel as RequestInvite(role ids, invite type).
/// </summary>
public class RoomUI_Invite : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblList = null;

    private List<InviteeInfo> m_RandomList = new List<InviteeInfo>();
    private List<FriendInfo> m_FriendList = new List<FriendInfo>();
    private InviteeType m_InviteType = InviteeType.Room;
    private bool m_ShowFriend = true;

    public void ResetInviteRandomList(List<InviteeInfo> randomList)
    {
        // The list is copied, so later changes to the caller's list don't change what is shown or
        // invited.
        m_RandomList = new List<InviteeInfo>(randomList);
    }

    public void ResetInviteFriendList(List<FriendInfo> friendList, InviteeType inviteType)
    {
        m_FriendList = new List<FriendInfo>(friendList);
        m_InviteType = inviteType;
    }

    /// <summary>
    /// Opens on the friends, or on the picked players when there are no friends to ask.
    /// </summary>
    public void InitInvite()
    {
        // With no friends and no picked players this still opens on the friends and shows an empty
        // label. With 0 friends and 3 picked players it gives false, so the picked players are
        // shown.
        m_ShowFriend = m_FriendList.Count > 0 || m_RandomList.Count == 0;
        RefreshList();
    }

    public List<uint> GetShownRoleIDs()
    {
        List<uint> roleIDs = new List<uint>();
        if (m_ShowFriend)
        {
            for (int i = 0; i < m_FriendList.Count; i++)
            {
                roleIDs.Add(m_FriendList[i].m_nRoleID);
            }
        }
        else
        {
            for (int i = 0; i < m_RandomList.Count; i++)
            {
                roleIDs.Add(m_RandomList[i].m_nRoleID);
            }
        }
        return roleIDs;
    }

    void RefreshList()
    {
        StringBuilder names = new StringBuilder();
        if (m_ShowFriend)
        {
            for (int i = 0; i < m_FriendList.Count; i++)
            {
                names.AppendLine(m_FriendList[i].m_strRoleName);
            }
        }
        else
        {
            for (int i = 0; i < m_RandomList.Count; i++)
            {
                names.AppendLine(m_RandomList[i].m_strRoleName);
            }
        }
        m_LblList.text = names.ToString();
    }

    private void OnClickFriendTab()
    {
        m_ShowFriend = true;
        RefreshList();
    }

    private void OnClickRandomTab()
    {
        m_ShowFriend = false;
        RefreshList();
    }

    private void OnClickInviteBtn()
    {
        // The ids come from the list shown at the moment of the click, so switching tabs changes
        // who is invited. The type is the one set with the friend list, even when picked players
        // are invited.
        object[] args = new object[] { GetShownRoleIDs(), (byte)m_InviteType };
        // Walks every ancestor up to the root, so any screen above the panel that handles
        // RequestInvite receives it. DontRequireReceiver lets ancestors without that method pass
        // silently.
        for (Transform owner = transform.parent; owner != null; owner = owner.parent)
        {
            owner.gameObject.SendMessage("RequestInvite", args, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnClickCloseBtn()
    {
        // Only hides the panel; both lists stay as they were.
        gameObject.SetActive(false);
    }
}
