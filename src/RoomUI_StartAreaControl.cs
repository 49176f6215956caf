/*
 * Maps the start-area buttons to room requests on RoomUI_Control and shows the buttons that fit
 * the local player's role. Every SetStartArea call sets all seven objects, so what is shown never
 * depends on an earlier call.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class RoomUI_StartAreaControl : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control                        = null;
	[SerializeField]
	private UIImageButton m_StartBtn                        = null;
	[SerializeField]
	private UIImageButton m_ReadyBtn                        = null;
	[SerializeField]
	private UIImageButton m_CancleBtn                       = null;
    [SerializeField]
    private UIImageButton m_InviteBtn                       = null;
    [SerializeField]
    private UIImageButton m_WatchBtn                        = null;
    [SerializeField]
    private UIImageButton m_JoinBtn                         = null;
    [SerializeField]
    private UISprite m_Watching                             = null;

    private void OnClickStartBtn()
    {
        m_Control.RequestStartRoom();
    }

    /// <summary>
    /// Ready and cancel share one request: true marks the player ready, and false clears it.
    /// </summary>
    private void OnClickReadyBtn()
    {
        m_Control.RequestChangeState(true);
    }
    
    private void OnClickCancleBtn()
    {
        m_Control.RequestChangeState(false);
    }

    private void OnClickInviteBtn()
    {
        m_Control.RequestGetInviteList();
    }

    /// <summary>
    /// Watch and join move the player between audience and dancer; SetStartArea shows only
    /// whichever of the two applies.
    /// </summary>
    private void OnClickWatchBtn()
    {
        m_Control.RequestBeAudience();
    }

    private void OnClickJoinBtn()
    {
        m_Control.RequestBeDancer();
    }

    /// <summary>
    /// Host sees start and invite only. A non-host dancer sees ready or cancel, plus watch. Any
    /// other non-host type sees join and the watching sprite. playerState matters only for a
    /// non-host dancer.
    /// </summary>
    public void SetStartArea(bool ishost, LoveDance.Client.Common.RoleRoomType playerType, LoveDance.Client.Common.RoleRoomState playerState)
    {
        if (ishost)
        {
            m_StartBtn.gameObject.SetActive(true);
            m_ReadyBtn.gameObject.SetActive(false);
            m_CancleBtn.gameObject.SetActive(false);
            m_InviteBtn.gameObject.SetActive(true);

            m_WatchBtn.gameObject.SetActive(false);
            m_JoinBtn.gameObject.SetActive(false);
            m_Watching.gameObject.SetActive(false);
        }
        else
        {
            m_StartBtn.gameObject.SetActive(false);
            m_InviteBtn.gameObject.SetActive(false);

            if (playerType == LoveDance.Client.Common.RoleRoomType.Dancer)
            {
                // A dancer who is already ready sees cancel; any other state shows ready.
                if (playerState == LoveDance.Client.Common.RoleRoomState.Ready)
                {
                    m_ReadyBtn.gameObject.SetActive(false);
                    m_CancleBtn.gameObject.SetActive(true);
                }
                else
                {
                    m_ReadyBtn.gameObject.SetActive(true);
                    m_CancleBtn.gameObject.SetActive(false);
                }

                m_WatchBtn.gameObject.SetActive(true);
                m_JoinBtn.gameObject.SetActive(false);
                m_Watching.gameObject.SetActive(false);
            }
            else
            {
                m_ReadyBtn.gameObject.SetActive(false);
                m_CancleBtn.gameObject.SetActive(false);

                m_WatchBtn.gameObject.SetActive(false);
                m_JoinBtn.gameObject.SetActive(true);
                m_Watching.gameObject.SetActive(true);
            }
        }
    }
}
