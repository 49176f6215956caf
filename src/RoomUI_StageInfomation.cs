/*
 * Writes the chosen song's name, mode and level into three labels. The mode name comes from the
 * model data and the level words from the system tips. Only the host sees the change button.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The song chosen in the room, its mode and level; the host may change it.
/// </summary>
public class RoomUI_StageInfomation : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LblSongName = null;
    [SerializeField]
    private UILabel m_LblSongMode = null;
    [SerializeField]
    private UILabel m_LblSongLevel = null;
    [SerializeField]
    private UIImageButton m_BtnChange = null;

    public void UpdateStageInfo(string songName, SongMode mode, SongLevel level)
    {
        m_LblSongName.text = songName;
        CModelInfo info = ModelDataMgr.GetModelByID((byte)mode);
        // SongMode.None shows the all-modes tip. Any other mode shows its model's name, or nothing
        // when the model data has no entry for that id.
        m_LblSongMode.text = mode == SongMode.None ? SystemTips.GetTipsContent("Room_ModeAll") : (info != null ? info.m_strModelName : string.Empty);
        // A level other than Easy, Normal or Hard leaves the label empty.
        string levelText = string.Empty;
        if (level == SongLevel.Easy)
        {
            levelText = SystemTips.GetTipsContent("Room_LevelEasy");
        }
        else if (level == SongLevel.Normal)
        {
            levelText = SystemTips.GetTipsContent("Room_LevelNormal");
        }
        else if (level == SongLevel.Hard)
        {
            levelText = SystemTips.GetTipsContent("Room_LevelHard");
        }
        m_LblSongLevel.text = levelText;
    }

    public void SetAuthority(bool bIsHost)
    {
        m_BtnChange.gameObject.SetActive(bIsHost);
    }
}
