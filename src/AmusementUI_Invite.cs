/*
 * Keeps a candidate list of role ids with a parallel list of names. All names go in one label and
 * the chosen name in another. Each Init call first clears the lists and records whether this is a
 * room or a device invite, then adds candidates and shows them. The next button cycles the choice,
 * and the invite button sends the room or device request according to the last Init. Add appends
 * to both lists together, so m_Chosen indexes both.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Friend;

/// <summary>
/// Whom the player may invite: into the room, the online friends not in it; onto the player's
/// device, the other guests (all, those of the other sex, or for a time egg the player's couple and
/// friends). The candidates are listed by name; the player moves through them (OnClickNextBtn) and
/// invites the one chosen (OnClickInviteBtn).
/// </summary>
public class AmusementUI_Invite : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;
	[SerializeField]
	private UILabel m_LabelList;
	[SerializeField]
	private UILabel m_LabelChosen;

	/// <summary>
	/// Set only by Clear: true sends RequestInvitePlayer, false sends RequestInviteDevice.
	/// </summary>
	private bool m_IsRoomInvite = false;
	private List<uint> m_Candidates = new List<uint>();
	private List<string> m_Names = new List<string>();
	private int m_Chosen = 0;

	public void InitRoomInviteList()
	{
		Clear(true);
		for (int i = 0; i < FriendData.m_FriendList.Count; i++)
		{
			FriendInfo friend = FriendData.m_FriendList[i];
			// Only online friends who are not already guests in the room.
			if (friend.IsOnLine && AmusementData.GetAmusementGuestById(friend.m_nRoleID) == null)
			{
				Add(friend.m_nRoleID, friend.m_strRoleName);
			}
		}
		Show();
	}

	public void InitDeviceInviteAllList()
	{
		InitDeviceInviteList(false, false);
	}

	public void InitDeviceInviteDiffSexList()
	{
		InitDeviceInviteList(true, false);
	}

	public void InitDeviceInviteTimeEggList()
	{
		InitDeviceInviteList(false, true);
	}

	private void InitDeviceInviteList(bool otherSexOnly, bool coupleOrFriendOnly)
	{
		Clear(false);
		AmusementPlayer me = AmusementData.m_MeInfo;
		for (int i = 0; i < AmusementData.m_GuestList.Count; i++)
		{
			AmusementPlayer guest = AmusementData.m_GuestList[i];
			// Skips the player's own entry, matched by reference or by role id.
			if (guest == me || (me != null && guest.m_RoleId == me.m_RoleId))
			{
				continue;
			}
			// Without the player's own info, the sex filter lets every guest through.
			if (otherSexOnly && me != null && guest.m_RoleSex == me.m_RoleSex)
			{
				continue;
			}
			// In time egg mode, only the couple or a friend is kept.
			if (coupleOrFriendOnly && !IsCoupleOrFriend(guest.m_RoleId))
			{
				continue;
			}
			Add(guest.m_RoleId, guest.m_RoleName);
		}
		Show();
	}

	private static bool IsCoupleOrFriend(uint roleId)
	{
		// Checks the couple first, then scans the friend list for the id.
		if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == roleId)
		{
			return true;
		}
		for (int i = 0; i < FriendData.m_FriendList.Count; i++)
		{
			if (FriendData.m_FriendList[i].m_nRoleID == roleId)
			{
				return true;
			}
		}
		return false;
	}

	void OnClickNextBtn()
	{
		if (m_Candidates.Count > 0)
		{
			// Wraps around: with 3 candidates, the choice goes from 2 back to 0.
			m_Chosen = (m_Chosen + 1) % m_Candidates.Count;
			ShowChosen();
		}
	}

	void OnClickInviteBtn()
	{
		// With no candidates, nothing is sent and the window stays open.
		if (m_Candidates.Count == 0)
		{
			return;
		}
		if (m_IsRoomInvite)
		{
			m_Control.RequestInvitePlayer(new List<uint> { m_Candidates[m_Chosen] });
		}
		else
		{
			m_Control.RequestInviteDevice(m_Candidates[m_Chosen]);
		}
		// The window hides after the request is sent.
		gameObject.SetActive(false);
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}

	private void Clear(bool isRoomInvite)
	{
		m_IsRoomInvite = isRoomInvite;
		m_Candidates.Clear();
		m_Names.Clear();
		// The choice returns to the first entry so an old index cannot point past the end of a
		// shorter new list.
		m_Chosen = 0;
	}

	private void Add(uint roleId, string roleName)
	{
		m_Candidates.Add(roleId);
		m_Names.Add(roleName);
	}

	private void Show()
	{
		// All candidate names, one per line.
		m_LabelList.text = string.Join("\n", m_Names.ToArray());
		ShowChosen();
	}

	private void ShowChosen()
	{
		// Blank when there are no candidates.
		m_LabelChosen.text = m_Names.Count > 0 ? m_Names[m_Chosen] : string.Empty;
	}
}
