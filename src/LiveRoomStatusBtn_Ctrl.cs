using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using UnityEngine;

/// <summary>
/// The live room's status bar: the song, the default clothes switch, and the buttons each role
/// has in each state of the room (a dancer's ready, the main judge's start, vote and close).
/// </summary>
public class LiveRoomStatusBtn_Ctrl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblSongName = null;
    [SerializeField]
    private UILabel m_LblSongMode = null;
    [SerializeField]
    private UICheckbox m_CheckDefaultCloth = null;
    [SerializeField]
    private GameObject m_BtnReady = null;
    [SerializeField]
    private GameObject m_BtnCancelReady = null;
    [SerializeField]
    private GameObject m_BtnStart = null;
    [SerializeField]
    private GameObject m_BtnOpenVote = null;
    [SerializeField]
    private GameObject m_BtnCloseVote = null;
    [SerializeField]
    private GameObject m_BtnCloseRoom = null;
    [SerializeField]
    private GameObject m_BtnSetPlayer = null;

    public void UpdateStageInfo(string songName, SongMode mode, SongLevel level)
    {
        m_LblSongName.text = songName;
        CModelInfo info = ModelDataMgr.GetModelByID((byte)mode);
        m_LblSongMode.text = info != null ? info.m_strModelName : string.Empty;
    }

    public void SetDefaultClothState(bool bUseDefaultCloth)
    {
        m_CheckDefaultCloth.isChecked = bUseDefaultCloth;
    }

    /// <summary>
    /// A dancer may ready while the room waits; the judge buttons wait for UpdateOperatorState.
    /// </summary>
    public void SetBtnStatus(RoleRoomType roleType, LiveRoomStatus status)
    {
        bool bDancerWaits = roleType == RoleRoomType.Dancer && status == LiveRoomStatus.Idle;
        m_BtnReady.SetActive(bDancerWaits);
        m_BtnCancelReady.SetActive(false);
        m_BtnStart.SetActive(false);
        m_BtnOpenVote.SetActive(false);
        m_BtnCloseVote.SetActive(false);
        m_BtnCloseRoom.SetActive(false);
        m_BtnSetPlayer.SetActive(false);
    }

    public void UpdatePlayerState(RoleRoomState state)
    {
        m_BtnReady.SetActive(state != RoleRoomState.Ready);
        m_BtnCancelReady.SetActive(state == RoleRoomState.Ready);
    }

    /// <summary>
    /// The main judge starts the song and sets the dancers while the room waits, and opens or
    /// closes the vote; any judge may close the room when it has no main judge.
    /// </summary>
    public void UpdateOperatorState(bool bIsMainOperator, bool bHasMainOperator, bool bOpenVote, LiveRoomStatus status)
    {
        bool bIdle = status == LiveRoomStatus.Idle;
        m_BtnStart.SetActive(bIsMainOperator && bIdle);
        m_BtnSetPlayer.SetActive(bIsMainOperator && bIdle);
        m_BtnOpenVote.SetActive(bIsMainOperator && !bOpenVote);
        m_BtnCloseVote.SetActive(bIsMainOperator && bOpenVote);
        m_BtnCloseRoom.SetActive(bIsMainOperator || !bHasMainOperator);
    }
}
