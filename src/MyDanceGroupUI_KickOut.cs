/*
 * Confirmation dialog for removing one member: InitKickOut stores the member and shows the name,
 * and the click handlers send requests through m_Control using that member's role id.
 */
using UnityEngine;
using LoveDance.Client.Network.DanceGroup;

public class MyDanceGroupUI_KickOut : MonoBehaviour {

    [SerializeField]
    private MyDanceGroupUI_Control m_Control;

    [SerializeField]
    private UILabel m_RoleName;
	
	// Member
    private DanceGroupMember m_MemberInfo;

    // Method

    //赋值成员信息
    public void InitKickOut(DanceGroupMember info)
    {
        m_MemberInfo = info;
        m_RoleName.text = info.m_strRoleName;   
    }

    //点击角色名称
    private void OnClickRoleName()
    {
        m_Control.RequestViewInfocard(m_MemberInfo.m_nRoleId);
    }

    //点击确定按钮
    private void OnClickConfirmBtn()
    {
        m_Control.RequestKickOut(m_MemberInfo.m_nRoleId);
        // Confirm reuses the cancel path, so the stored member is cleared and the dialog is hidden
        // right after sending.
        OnClickCancelBtn();
    }

    //点击取消按钮
    private void OnClickCancelBtn()
    {
        m_MemberInfo = null;
        m_RoleName.text = string.Empty;
        gameObject.SetActive(false);       
    }
}
