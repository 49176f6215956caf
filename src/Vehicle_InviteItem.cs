/*
 * Displays one friend row in the vehicle invite list. The row shows the friend's name and a boy or
 * girl icon, and joins a multi-select checkbox group under the given root. It reports checks and
 * unchecks to Vehicle_InviteWnd using the stored role ID.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network.Friend;


public class Vehicle_InviteItem : DragpanelItem
{
    [SerializeField]
    UILabel m_LabelName = null;
    [SerializeField]
    UISprite m_SpriteBoy = null;
    [SerializeField]
    UISprite m_SpriteGirl = null;
    [SerializeField]
    UIMultiCheckbox         m_CheckBox  = null;
    Vehicle_InviteWnd m_Control = null;
    uint m_nRoleID = 0;

    public void SetInviteItem( FriendInfo info, Vehicle_InviteWnd control, Transform trans, int multiCount )
    {
        m_Control = control;

        m_nRoleID = info.m_nRoleID;

        m_LabelName.text = info.m_strRoleName;

        // A value of 1 means boy; any other value shows the girl icon.
        bool isBoy = info.m_nSex == 1 ? true : false;
        m_SpriteBoy.gameObject.SetActive( isBoy );
        m_SpriteGirl.gameObject.SetActive( !isBoy );

        // A reused row may still be checked. It is unchecked with its root detached, so leaving
        // the old group affects no other row.
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
        }

        m_CheckBox.radioButtonRoot = trans;
        // Passed through as the group's limit on checked rows.
        m_CheckBox.radioMultiCount = multiCount;
    }

    void OnCheckInvite( GameObject go )
    {
        if (null != m_Control)
        {
            m_Control.RequestInvite( m_nRoleID );
        }
    }

    void OnCheckCancel( GameObject go )
    {
        if (null != m_Control)
        {
            m_Control.RequestCancelInvite( m_nRoleID );
        }
    }
}
