/*
 * Shows a preview player owned by a caller in a full-screen view. ShowPlayer attaches this view's
 * camera and the photo-capture dock, and HidePlayer removes them and calls the caller back so it
 * can restore its own camera. HandbookUI_DetailCtrl removes its camera before calling ShowPlayer.
 */
using UnityEngine;

public class HandbookUI_FullShowPlayer : MonoBehaviour 
{
	[SerializeField] 
    private GameObject mFullGo;
    [SerializeField] 
    private Camera mFullCamera;
    [SerializeField] 
    private PlayerScrutinizeControl mFullPlayerControl;
    [SerializeField] 
    private Transform mFullPlayerTL;
    [SerializeField] 
    private Transform mFullPlayerBR;
    [SerializeField]
    private Transform m_FullPhotoDock;

    public delegate void OnBack();

    /// <summary>
    /// Callback from the current ShowPlayer call. It is cleared after it runs, so one show triggers
    /// at most one callback.
    /// </summary>
    private OnBack m_OnBackHandler;
    private PlayerBase m_Player;

	public void Init()
    {
        mFullGo.SetActive(false);
    }

    public void ShowPlayer(PlayerBase player, OnBack onBack)
    {
        m_OnBackHandler = onBack;
        m_Player = player;
        mFullGo.SetActive(true);
        player.CreateUIRoleCamera(mFullPlayerTL.position, mFullPlayerBR.position, mFullCamera);
        mFullPlayerControl.TargetPlayer = player;
        player.CurrentStyle = LoveDance.Client.Common.PlayerStyleType.Handbook;
        PhotoCaptureControl.AttachPhotoCapture(m_FullPhotoDock);
    }

    public void HidePlayer()
    {
        mFullGo.SetActive(false);
        // The camera and photo capture are detached only when a player was shown.
        if(m_Player != null)
        {
            m_Player.DestroyUIRoleCamera();
            PhotoCaptureControl.DettachPhotoCapture();
        }
        if(m_OnBackHandler != null)
        {
            m_OnBackHandler();
        }
        m_Player = null;
        m_OnBackHandler = null;
    }

    private void OnClickClose()
    {
        HidePlayer();
    }
}
