/*
 * Holds, in static fields, the player's dance group as filled from server messages and read by the
 * group UI. SerializeMyDanceGroup does a full load: it replaces the group info and clears members
 * and applications, then adds or replaces each member and application, so the order of those steps
 * matters. The other methods patch single parts, and the reply handlers change state only when the
 * error code is 0. RemoveGroupInfo wipes the group state, and ClearDanceGroupCache also resets the
 * load counter.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;

/// <summary>
/// The role's own dance group as the server last sent it: the group, its members, pending
/// applications and records, and the role's own position, property and contribution (taken from
/// its member entry). LoadOverMyDanceInfo counts the full group infos received; 0 means none yet.
/// </summary>
public static class MyDanceGroupData
{
	public static uint m_MyGroupId = 0;
	public static MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();
	public static uint m_MyPosition = 0;
	public static int m_MyProperty = 0;
	public static uint m_MyContribution = 0;
	public static int LoadOverMyDanceInfo = 0;

	public static List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
	public static Dictionary<uint, ApplyMemberInfo> m_ApplyMemberMap = new Dictionary<uint, ApplyMemberInfo>();
	public static List<DanceGroupRecordInfo> m_RecordList = new List<DanceGroupRecordInfo>();
	public static DanceGroupActivityInfo m_activityInfo = new DanceGroupActivityInfo();
	public static List<ushort> m_UnlockBadgeList = new List<ushort>();
	public static List<ushort> m_UnlockEffectList = new List<ushort>();
	/// <summary>
	/// The application item views are kept here so the application panel can destroy the old ones
	/// before it rebuilds.
	/// </summary>
	public static List<MyDanceGroupUI_Manage_ApplyItem> m_ManagerApplyItemList = new List<MyDanceGroupUI_Manage_ApplyItem>();

	public static bool HasDanceGroup
	{
		// A group id of 0 means no group, and RemoveGroupInfo sets it back to 0.
		get { return m_MyGroupId != 0; }
	}

	public static void SerializeMyDanceGroup(GameMsg_S2C_DanceGroupInfo msg)
	{
		// This must run before the loops, because it clears the lists they fill.
		UpdateGroupAllInfo(msg.m_GroupInfo);
		for (int i = 0; i < msg.m_DanceGroupMemberList.Count; i++)
		{
			UpdateMemberInfo(msg.m_DanceGroupMemberList[i]);
		}
		for (int i = 0; i < msg.m_ApplyMemberList.Count; i++)
		{
			UpdateApplyInfo(msg.m_ApplyMemberList[i]);
		}
		// A counter rather than a flag: a second full info makes it 2.
		LoadOverMyDanceInfo++;
	}

	/// <summary>
	/// A new group replaces the old one with its members and applications; they follow one by one.
	/// </summary>
	public static void UpdateGroupAllInfo(MyDanceGroupInfo info)
	{
		m_MyGroupInfo = info;
		m_MyGroupId = info.m_nGroupID;
		m_DanceGroupMemberList.Clear();
		m_ApplyMemberMap.Clear();
	}

	public static void UpdateGroupDataInfo(MyDanceGroupInfo info)
	{
		m_MyGroupInfo = info;
		// Unlike UpdateGroupAllInfo, this leaves the members and applications as they are.
		m_MyGroupId = info.m_nGroupID;
	}

	public static void UpdateGroupAnnouncement(string announcement)
	{
		// These setters change the current info object in place, so a later UpdateGroupAllInfo or
		// UpdateGroupDataInfo replaces them with the server's copy.
		m_MyGroupInfo.m_strAnnouncement = announcement;
	}

	public static void UpdateGroupProfile(string profile)
	{
		m_MyGroupInfo.m_strProfile = profile;
	}

	public static void ChangeGroupName(string name)
	{
		m_MyGroupInfo.m_strGroupName = name;
	}

	public static void UpgradeGroupLevel(ushort level, uint maxResA, uint maxResB, uint maxResC)
	{
		m_MyGroupInfo.m_nLevel = level;
		m_MyGroupInfo.m_nMaxResA = maxResA;
		m_MyGroupInfo.m_nMaxResB = maxResB;
		m_MyGroupInfo.m_nMaxResC = maxResC;
	}

	/// <summary>
	/// A member already listed is replaced; the role's own entry also sets its position,
	/// property and contribution.
	/// </summary>
	public static void UpdateMemberInfo(DanceGroupMember member)
	{
		// Matching by role id keeps one entry per role.
		int index = m_DanceGroupMemberList.FindIndex(m => m.m_nRoleId == member.m_nRoleId);
		if (index >= 0)
		{
			m_DanceGroupMemberList[index] = member;
		}
		else
		{
			m_DanceGroupMemberList.Add(member);
		}

		// Only this path sets the role's own position, property and contribution. RemoveMemberInfo
		// leaves them unchanged.
		if (CommonLogicData.IsMainPlayer(member.m_nRoleId))
		{
			m_MyPosition = member.m_nTitle;
			m_MyProperty = member.m_nProperty;
			m_MyContribution = member.m_nContribution;
		}
	}

	public static void RemoveMemberInfo(uint roleID)
	{
		// RemoveAll drops every entry with that id, and an unknown id changes nothing.
		m_DanceGroupMemberList.RemoveAll(m => m.m_nRoleId == roleID);
	}

	public static string GetMemberNameById(uint roleID)
	{
		DanceGroupMember member = m_DanceGroupMemberList.Find(m => m.m_nRoleId == roleID);
		// Returns an empty string, not null, for a role that is not in the list.
		return member != null ? member.m_strRoleName : string.Empty;
	}

	public static void UpdateApplyInfo(ApplyMemberInfo apply)
	{
		// The indexer adds or replaces, so a repeated application overwrites the older one.
		m_ApplyMemberMap[apply.m_nRoleID] = apply;
	}

	public static void RemoveApplyInfo(uint roleID)
	{
		// Removing an id that is not there does nothing.
		m_ApplyMemberMap.Remove(roleID);
	}

	/// <summary>
	/// The leader's VIP level when the leader is a VIP member, else 0.
	/// </summary>
	public static ushort GetLeaderShowVIPLevel()
	{
		DanceGroupMember leader = m_DanceGroupMemberList.Find(m => m.m_nRoleId == m_MyGroupInfo.m_nLeaderRoleID);
		return (leader != null && leader.m_bIsVIP) ? leader.m_nVIPLevel : (ushort)0;
	}

	public static string GetPositionTitle(uint position)
	{
		// One key per position number; for example, position 2 reads "DanceGroup_Title_2".
		return SystemTips.GetTipsContent("DanceGroup_Title_" + position);
	}

	/// <summary>
	/// Rights belong to the leader and the vice leaders; Auth_Unknown needs none.
	/// </summary>
	public static bool HasPower(AuthorityType auth)
	{
		// This compares the numeric position, so any title at or above Vice_Leader's value passes.
		return auth == AuthorityType.Auth_Unknown || m_MyPosition >= (uint)DanceGroupTitle.Vice_Leader;
	}

	public static void SerializeDanceGroupRecords(List<DanceGroupRecordInfo> records)
	{
		// The list is copied, so later changes to records do not reach m_RecordList.
		m_RecordList = new List<DanceGroupRecordInfo>(records);
	}

	public static void AddRecord(GameMsgBase msg)
	{
		// The cast expects a GameMsg_S2C_DanceGroupAddRecordsNotify, and any other message type
		// throws.
		m_RecordList.Add(((GameMsg_S2C_DanceGroupAddRecordsNotify)msg).m_recordInfo);
	}

	public static void SerializeDanceGroupActivityInfo(GameMsgBase msg)
	{
		GameMsg_S2C_DanceGroupActivityStarGetInfoResult rsp = (GameMsg_S2C_DanceGroupActivityStarGetInfoResult)msg;
		if (rsp.m_nErrorCode == 0)
		{
			m_activityInfo = rsp.m_ActivityInfo;
		}
	}

	public static void SerializeDanceGroupTuanhuiLockState(GameMsgBase msg)
	{
		GameMsg_S2C_SelectDanceGroupTuanhuiResult rsp = (GameMsg_S2C_SelectDanceGroupTuanhuiResult)msg;
		if (rsp.m_nErrorCode == 0)
		{
			// On success both lists are replaced by the reply's own list objects.
			m_UnlockBadgeList = rsp.m_listBadge;
			m_UnlockEffectList = rsp.m_listEffect;
		}
	}

	public static void SerializeDanceGroupTuanhuiUnlock(GameMsgBase msg)
	{
		GameMsg_S2C_UnlockDanceGroupTuanhuiResult rsp = (GameMsg_S2C_UnlockDanceGroupTuanhuiResult)msg;
		// Any type other than BadgeType_Badge is treated as an effect.
		List<ushort> list = rsp.m_nType == (ushort)DanceGroupTuanhuiType.BadgeType_Badge ? m_UnlockBadgeList : m_UnlockEffectList;
		// The Contains check keeps repeated unlock replies from adding duplicates, and a failed
		// reply adds nothing.
		if (rsp.m_nErrorCode == 0 && !list.Contains(rsp.m_nUnlockId))
		{
			list.Add(rsp.m_nUnlockId);
		}
	}

	public static void SerializeDanceGroupActivityAddPower(GameMsgBase msg)
	{
		GameMg_S2C_DanceGroupActivityAddPowerResult rsp = (GameMg_S2C_DanceGroupActivityAddPowerResult)msg;
		if (rsp.m_nErrorCode == 0)
		{
			// Patches the current activity info in place. On failure it keeps its old values.
			m_activityInfo.m_nStarLevel = rsp.m_nStarLevel;
			m_activityInfo.m_nCurrentPowerValue = rsp.m_nCurrentValue;
		}
	}

	public static void RemoveGroupInfo()
	{
		m_MyGroupId = 0;
		// A fresh object rather than null, so the setters that write into m_MyGroupInfo keep
		// working.
		m_MyGroupInfo = new MyDanceGroupInfo();
		m_MyPosition = 0;
		m_MyProperty = 0;
		m_MyContribution = 0;
		m_DanceGroupMemberList.Clear();
		m_ApplyMemberMap.Clear();
		m_RecordList.Clear();
		m_activityInfo = new DanceGroupActivityInfo();
		m_UnlockBadgeList.Clear();
		m_UnlockEffectList.Clear();
	}

	public static void ClearDanceGroupCache()
	{
		RemoveGroupInfo();
		// Also set back to 0, which means no full info has been received.
		LoadOverMyDanceInfo = 0;
	}
}
