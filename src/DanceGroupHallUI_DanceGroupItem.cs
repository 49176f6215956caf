/*
 * One row of the hall's draggable grid, showing a DanceGroupInfo. OnCellCreate receives the
 * control and drag panel, and OnCellShow receives the row's data. Binding fills the labels,
 * colours the leader's name by VIP level and sets the applying icon. Binding the row ten entries
 * before m_RequestIndex asks the control for the next page, so data keeps loading as the list
 * scrolls.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

public class DanceGroupHallUI_DanceGroupItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_DanceGroupId;
	[SerializeField]
	private UILabel m_DanceGroupLev;
	[SerializeField]
	private UILabel m_DanceGroupName;
	[SerializeField]
	private UILabel m_LeaderName;
	[SerializeField]
	private UILabel m_MemberCount;
	[SerializeField]
	private UILabel m_Honour;
	[SerializeField]
	private UISprite m_ApplyingIcon;
	[SerializeField]
	private UIButtonMessage m_DanceGroupButton;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

	private DanceGroupHallUI_Control m_Control;

	private bool m_HasApply = false;

	public DanceGroupInfo m_DanceGroupInfo;

	public void SetApplyIcon(bool hasApply)
	{
		// The flag is stored for OnCellShow's change check. The icon itself stays hidden while the
		// player is already in a group, whatever hasApply says.
		m_HasApply = hasApply;
		if (MyDanceGroupData.HasDanceGroup)
		{
			m_ApplyingIcon.gameObject.SetActive(false);
		}
		else
		{
			m_ApplyingIcon.gameObject.SetActive(hasApply);
		}
	}

	void SetDanceGroupInfo(DanceGroupInfo info)
	{
		m_DanceGroupId.text = info.m_nGroupID.ToString();
		m_DanceGroupLev.text = "Lv" + info.m_nGroupLevel.ToString();
		m_DanceGroupName.text = info.m_strGroupName;
		m_LeaderName.text = info.m_strLeaderRoleName;
		ushort lev = 0;
		// Non-VIP leaders use level 0 for the name colour.
		if (info.m_bLeaderIsVIP)
		{
			lev = info.m_nLeaderVIPLevel;
		}
		m_LeaderName.color = VIPData.GetVIPNameColor(lev);
		m_MemberCount.text = info.m_nMemberCount.ToString() + "/" + info.m_nMaxMemberCount.ToString();
		m_Honour.text = info.m_nHonor.ToString();
		SetApplyIcon(info.m_bHaveRequest);
		m_DanceGroupInfo = info;
		// With m_RequestIndex at 50 and m_MaxCount above 50, binding the row whose m_index is 40
		// calls RequestGetGroupList(50), which asks for entries from 51. Nothing is requested once
		// m_RequestIndex equals m_MaxCount.
		if (info.m_index == DanceGroupHallData.m_RequestIndex - 10 && DanceGroupHallData.m_RequestIndex != (long)DanceGroupHallData.m_MaxCount)
		{
			m_Control.RequestGetGroupList(DanceGroupHallData.m_RequestIndex);
		}
	}

	void OnCellCreate(List<object> attachData)
	{
		// The attachData order must match DanceGroupHallUI_DanceGroupList.Awake: index 0 is the
		// control and index 1 is the draggable panel. The row button's target becomes the
		// control's GameObject.
		m_Control = (DanceGroupHallUI_Control)attachData[0];
		m_DanceGroupButton.target = m_Control.gameObject;
        var panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
	}

	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	void OnCellShow(object refreshData)
	{
		DanceGroupInfo info = (DanceGroupInfo)refreshData;
		if (info != null)
		{
			// Rebinding is skipped when the same info object is shown again with an unchanged
			// apply flag, which also avoids repeating the page request.
			if (m_DanceGroupInfo != info || m_HasApply != info.m_bHaveRequest)
			{
				SetDanceGroupInfo(info);
			}
		}
	}
}
