/*
 * Gives the player a name plate and a chat bubble, each cloned once from the prefabs in
 * GlobalValue and parented to the player. Either one is skipped while it already exists or while
 * its prefab is null.
 */
using LoveDance.Client.Logic;
using UnityEngine;

public partial class PlayerBase
{
	partial void CreateTitle()
	{
		if (m_RoleTitle == null && GlobalValue.s_PlayerTitle != null)
		{
			GameObject title = (GameObject)Object.Instantiate(GlobalValue.s_PlayerTitle.gameObject);
			title.transform.parent = transform;
			m_RoleTitle = title.GetComponent<PlayerTitle>();
			// The name is only set when the clone has a PlayerTitle and role data is present; the
			// main player's name is flagged as such.
			if (m_RoleTitle != null && RoleAttr != null)
			{
				m_RoleTitle.SetPlayerName(RoleAttr.RoleName, CommonLogicData.IsMainPlayer(RoleAttr.RoleID));
				if (CommonLogicData.IsMainPlayer(RoleAttr.RoleID))
				{
					// the group the server sent at login, before the plate was made
					m_RoleTitle.SetDanceGroup(MyDanceGroupData.m_MyGroupInfo.m_strGroupName, MyDanceGroupData.m_MyPosition,
						(byte)MyDanceGroupData.m_MyGroupInfo.m_nBadge, (byte)MyDanceGroupData.m_MyGroupInfo.m_nEffect);
				}
			}
		}
		if (m_ChatBubble == null && GlobalValue.s_ChatBubble != null)
		{
			GameObject bubble = (GameObject)Object.Instantiate(GlobalValue.s_ChatBubble.gameObject);
			bubble.transform.parent = transform;
			m_ChatBubble = bubble.GetComponent<ChatBubble>();
		}
	}
}
