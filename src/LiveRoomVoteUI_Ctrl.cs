using UnityEngine;

/// <summary>
/// The votes of a dancer of the live room: its name and the hot value the votes gave it.
/// </summary>
public class LiveRoomVoteUI_Ctrl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblName = null;
    [SerializeField]
    private UILabel m_LblHotValue = null;

    public void ShowVote(RoomPlayer player)
    {
        m_LblName.text = player.RoleName;
        m_LblHotValue.text = player.HotValue.ToString();
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
