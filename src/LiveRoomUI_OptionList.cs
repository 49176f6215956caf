/*
 * Pops up a menu on one player in the live room and passes the chosen action to the room control.
 * ShowOptionList stores the target player and shows only the buttons the viewer may use. Each
 * click acts on the stored player only while both it and LiveRoomUI_Ctrl.roomcontrol exist, then
 * hides the menu and clears the player.
 */
using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The menu on a player of the live room: judges may show its votes or send it off (a dancer
/// back to the audience, a spectator out).
/// </summary>
public class LiveRoomUI_OptionList : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblName = null;
    [SerializeField]
    private GameObject m_BtnVote = null;
    [SerializeField]
    private GameObject m_BtnKick = null;

    private RoomPlayer m_Player = null;

    public void ShowOptionList(Transform target, RoomPlayer player, RoomPlayer me, RoleRoomType selfRoomType)
    {
        transform.position = target.position;
        ShowOptionList(player, me, selfRoomType);
    }

    public void ShowOptionList(RoomPlayer player, RoomPlayer me, RoleRoomType selfRoomType)
    {
        m_Player = player;
        // Only an Operator gets buttons. Vote appears for a Dancer target, and kick appears for
        // anyone but the viewer, compared by reference.
        bool bJudge = selfRoomType == RoleRoomType.Operator;
        m_LblName.text = player.RoleName;
        m_BtnVote.SetActive(bJudge && player.RoleType == RoleRoomType.Dancer);
        m_BtnKick.SetActive(bJudge && player != me);
        gameObject.SetActive(true);
    }

    public void OnHideObject()
    {
        m_Player = null;
        gameObject.SetActive(false);
    }

    private void OnClickVoteBtn()
    {
        if (m_Player != null && LiveRoomUI_Ctrl.roomcontrol != null)
        {
            LiveRoomUI_Ctrl.roomcontrol.OnVotePlayer(m_Player);
        }
        OnHideObject();
    }

    private void OnClickKickBtn()
    {
        if (m_Player != null && LiveRoomUI_Ctrl.roomcontrol != null)
        {
            LiveRoomUI_Ctrl.roomcontrol.OnKickoutPlayer(m_Player);
        }
        OnHideObject();
    }
}
