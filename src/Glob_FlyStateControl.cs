/*
 * Drives a button that toggles the main player between flying and walking. AttachFlyState syncs
 * the forbid sprite and m_bFlyStateFlag with the player's current move type, or disables the
 * button when the system default move type is not Fly. The click handler flips the flag, applies
 * the move type and refreshes the move animation. It then reports the new type to the server
 * together with this control's scene ID.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.SystemSetting;

public class Glob_FlyStateControl : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SprFlyForbid;
    [SerializeField]
    private UIImageButton m_ImageButton;
    [SerializeField]
    private SceneMove m_SceneId = SceneMove.None;

    /// <summary>
    /// True while flying is on. It starts true and is only brought in line with the player by
    /// AttachFlyState, so that call needs to come before the first click.
    /// </summary>
    private bool m_bFlyStateFlag = true;

    public void AttachFlyState()
    {
        PlayerMoveType PMType = SystemManager.SysMgr.m_DefPlayerMoveType;
        if(PMType == PlayerMoveType.Fly)
        {
            PlayerBase nplayer = CommonLogicData.MainPlayer;
            if (null != nplayer)
            {
                if (nplayer.PlayerMoveType == PlayerMoveType.Fly)
                {
                    m_SprFlyForbid.gameObject.SetActive(false);
                    m_bFlyStateFlag = true;
                }
                else
                {
                    m_SprFlyForbid.gameObject.SetActive(true);
                    m_bFlyStateFlag = false;
                }
            }
        }
        else
        {
            m_ImageButton.isEnabled = false;
        }
    }

    //给按钮挂接的方法
    private void OnFlyStateClickEvent()
    {
        // Nothing changes unless the default move type is Fly and the main player has a RoleStyle.
        // In the Amusement scene, a running pose (nonzero m_MePoseID) is stopped before the move
        // animation changes.
        PlayerMoveType PMType = SystemManager.SysMgr.m_DefPlayerMoveType;
        if(PMType == PlayerMoveType.Fly)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player)
            {
                if (null != player.RoleStyle)
                {
                    m_bFlyStateFlag = !m_bFlyStateFlag;
                    if (m_bFlyStateFlag)
                    {
                        m_SprFlyForbid.gameObject.SetActive(false);
                        player.PlayerMoveType = PlayerMoveType.Fly;
                    }
                    else
                    {
                        m_SprFlyForbid.gameObject.SetActive(true);
                        player.PlayerMoveType = PlayerMoveType.Walk;
                    }

                    if ((m_SceneId == SceneMove.Amusement) && (AmusementData.m_MePoseID != 0))
                    {
                        if (null != AmusementUI_Control.amusementcontrol)
                        {
                            AmusementUI_Control.amusementcontrol.RequestStopPose();    //请求停止动作
                        }
                    }
                    player.RoleStyle.ChangeMoveAnimation();
                    SendFlyStateMsg(player.PlayerMoveType);
                }
            }
        }
    }
    
    private void SendFlyStateMsg(PlayerMoveType moveType)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_PlayerMoveType()
        {
            m_nSceneID = (ushort)m_SceneId,
            m_nMoveType = (byte)moveType
        });
    }
}
