/*
 * Shows the name of the player that was clicked and, only when bIsHost is given, the kick and
 * make-host buttons. Each button passes the chosen player's role id or seat to RoomUI_Control and
 * then closes the menu through it. ClickPlayer must come before any button. After DisableAct every
 * button only closes the menu.
 */
using UnityEngine;

/// <summary>
/// The action menu of another player of the room: its card, friendship, blacklist, a private
/// chat, the player's dance group, and for the host sending it out or making it host.
/// </summary>
public class RoomUI_PlayerAction : MonoBehaviour
{
    [SerializeField]
    private RoomUI_Control m_Control = null;
    [SerializeField]
    private UILabel m_LblName = null;
    [SerializeField]
    private GameObject m_BtnKick = null;
    [SerializeField]
    private GameObject m_BtnSetHost = null;

    private RoomPlayer m_Player = null;

    public void ClickPlayer(RoomPlayer player, bool bIsHost)
    {
        m_Player = player;
        m_LblName.text = player.RoleName;
        // Kick and make-host follow the bIsHost passed in, not the clicked player's own IsHost
        // flag.
        m_BtnKick.SetActive(bIsHost);
        m_BtnSetHost.SetActive(bIsHost);
    }

    public void DisableAct()
    {
        // With the player cleared, a late click sends no request but still closes the menu.
        m_Player = null;
    }

    private void OnClickCardBtn()
    {
        if (m_Player != null)
        {
            m_Control.RequestShowCard(m_Player.RoleID);
        }
        m_Control.DisablePlayerSubMenu();
    }

    private void OnClickFriendBtn()
    {
        if (m_Player != null)
        {
            m_Control.RequestAddFriend(m_Player.RoleID, m_Player.RoleName, m_Player.RoleSex, m_Player.IsVIP, m_Player.VIPLevel);
        }
        m_Control.DisablePlayerSubMenu();
    }

    private void OnClickBlackBtn()
    {
        if (m_Player != null)
        {
            m_Control.RequestAddBlack(m_Player.RoleID, m_Player.RoleName);
        }
        m_Control.DisablePlayerSubMenu();
    }

    private void OnClickChatBtn()
    {
        if (m_Player != null)
        {
            m_Control.RequestChat(m_Player.RoleID, m_Player.RoleName);
        }
        m_Control.DisablePlayerSubMenu();
    }

    private void OnClickDanceGroupBtn()
    {
        if (m_Player != null)
        {
            m_Control.RequestAddToDanceGroup(m_Player.RoleID);
        }
        m_Control.DisablePlayerSubMenu();
    }

    private void OnClickKickBtn()
    {
        if (m_Player != null)
        {
            // Kick and make-host name the player by its seat, its room type and position, while
            // the other actions use its role id.
            m_Control.RequestKickPlayer(m_Player.RoleType, m_Player.RolePos);
        }
        m_Control.DisablePlayerSubMenu();
    }

    private void OnClickSetHostBtn()
    {
        if (m_Player != null)
        {
            // Seat type and position are narrowed to bytes for this request.
            m_Control.RequestSetHost((byte)m_Player.RoleType, (byte)m_Player.RolePos);
        }
        m_Control.DisablePlayerSubMenu();
    }
}
