/*
 * Lets the host choose a song, mode and level by stepping through each with a next button. On show
 * it lists every song from CMusicInfoManager and preselects the room's current song, mode and
 * level where they are set. ShowChoice redraws the three labels from m_nSong, m_Mode and m_Level.
 * Confirm sends the choice and hides the window; close only hides it.
 */
using System.Collections.Generic;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Model;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Music;
using LoveDance.Client.Network.Room;
using UnityEngine;

/// <summary>
/// The host's song window (UIFlag.UI_MusicChoose): the songs of the music board, the song, mode and level chosen
/// (starting from the room's), sent to the server on confirm (GameMsg_C2S_ChangeMusicInfo); the room learns the
/// song from the server's answer.
/// </summary>
public class MusicChooseUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LblSongList = null;
    [SerializeField]
    private UILabel m_LblSong = null;
    [SerializeField]
    private UILabel m_LblMode = null;
    [SerializeField]
    private UILabel m_LblLevel = null;

    private List<CMusicInfo> m_Songs = new List<CMusicInfo>();
    private int m_nSong = 0;
    private SongMode m_Mode = SongMode.Rhythm;
    private SongLevel m_Level = SongLevel.Easy;

    public override void OnShowWnd(WndData wndData)
    {
        m_Songs = CMusicInfoManager.MusicDataMgr.GetAllMusic();
        StringBuilder list = new StringBuilder();
        // If the room's song is not in the list, the first song is chosen.
        m_nSong = 0;
        for (int i = 0; i < m_Songs.Count; ++i)
        {
            list.AppendLine(m_Songs[i].m_nMusicID + " " + m_Songs[i].m_strMusicName);
            if (m_Songs[i].m_nMusicID == RoomData.ChoosedSongID)
            {
                m_nSong = i;
            }
        }
        m_LblSongList.text = list.ToString();
        // A mode or level of None keeps whatever this window last held, which starts as Rhythm and
        // Easy.
        if (RoomData.ChoosedSongMode != SongMode.None)
        {
            m_Mode = RoomData.ChoosedSongMode;
        }
        if (RoomData.ChoosedSongLevel != SongLevel.None)
        {
            m_Level = RoomData.ChoosedSongLevel;
        }
        ShowChoice();
        base.OnShowWnd(wndData);
    }

    void ShowChoice()
    {
        // With no songs, index 0 is out of range and the label is left blank.
        m_LblSong.text = m_nSong < m_Songs.Count ? m_Songs[m_nSong].m_strMusicName : string.Empty;
        // The mode's display name comes from the model table, keyed by the mode's byte value.
        CModelInfo model = ModelDataMgr.GetModelByID((byte)m_Mode);
        m_LblMode.text = model != null ? model.m_strModelName : string.Empty;
        // The tips key is built from the enum's name; for example, Easy gives "Room_LevelEasy".
        m_LblLevel.text = SystemTips.GetTipsContent("Room_Level" + m_Level);
    }

    void OnClickNextSong()
    {
        if (m_Songs.Count > 0)
        {
            // Wraps around: with 3 songs, index 2 moves to 0.
            m_nSong = (m_nSong + 1) % m_Songs.Count;
        }
        ShowChoice();
    }

    /// <summary>
    /// The modes in turn, from taiko to super osu.
    /// </summary>
    void OnClickNextMode()
    {
        // The mode steps up until the next value would reach Max, then starts again at Taiko.
        m_Mode = m_Mode + 1 < SongMode.Max ? m_Mode + 1 : SongMode.Taiko;
        ShowChoice();
    }

    void OnClickNextLevel()
    {
        m_Level = m_Level + 1 < SongLevel.Max ? m_Level + 1 : SongLevel.Easy;
        ShowChoice();
    }

    void OnClickConfirmBtn()
    {
        if (m_nSong < m_Songs.Count)
        {
            GameMsg_C2S_ChangeMusicInfo msg = new GameMsg_C2S_ChangeMusicInfo();
            // A room scene of 0 is sent as 1.
            msg.m_nScene = RoomData.ChoosedScene > 0 ? RoomData.ChoosedScene : (byte)1;
            msg.m_nMusic = m_Songs[m_nSong].m_nMusicID;
            msg.m_nMode = (byte)m_Mode;
            msg.m_nLevel = (byte)m_Level;
            NetworkMgr.SendMsg(msg);
        }
        // The window is hidden whether or not a message was sent, so an empty song list simply
        // closes it.
        UIMgr.HideUI(UIID);
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
