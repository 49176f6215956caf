/*
 * Turns a received list of ushort music IDs into CMusicInfo entries and steps through them as a
 * looping play list. SerializeMedia reads a ushort count and then that many IDs. LoadMusicInfo
 * looks each ID up, skips unknown ones and appends to the existing list. Next and Previous move
 * one shared index with wrap-around.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Music;
using LoveDance.Client.Logic;

public class MediaPlayerData
{
    /// <summary>
    /// Starts at -1, so the first Next returns index 0 and the first Previous returns the last
    /// entry. DestroyMediaData does not reset it.
    /// </summary>
    private static int m_nMusicIndex = -1;

    private static List<CMusicInfo> m_MusicInfoList = new List<CMusicInfo>();

    public static void SerializeMedia(NetReadBuffer DataIn)
    {
        List<UInt16> musicIDList = new List<UInt16>();

        UInt16 length = DataIn.GetUShort();
        for (UInt16 i = 0; i < length; ++i)
        {
            musicIDList.Add(DataIn.GetUShort());
        }

        LoadMusicInfo(musicIDList);
    }

    public static void LoadMusicInfo(List<UInt16> musicIDList)
    {
        int count = musicIDList.Count;
        for (int i = 0; i < count; ++i)
        {
            CMusicInfo musicInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(musicIDList[i]);
            if (musicInfo != null)
                m_MusicInfoList.Add(musicInfo);
        }
    }

    //点播列表获取下一首歌曲
    public static CMusicInfo Next()
    {
        CMusicInfo musicInfo = null;
        if (m_MusicInfoList.Count > 0)
        {
            m_nMusicIndex += 1;
            // With 3 entries, stepping from index 2 gives 3, which wraps to 0.
            if (m_nMusicIndex >= m_MusicInfoList.Count)
            {
                m_nMusicIndex = 0;
            }
            musicInfo = GetMusic(m_nMusicIndex);
        }
        return musicInfo;
    }

    //点播列表获取上一首歌曲
    public static CMusicInfo Previous()
    {
        CMusicInfo musicInfo = null;
        if (m_MusicInfoList.Count > 0)
        {
            m_nMusicIndex -= 1;
            if (m_nMusicIndex < 0)
            {
                m_nMusicIndex = m_MusicInfoList.Count - 1;
            }
            musicInfo = GetMusic(m_nMusicIndex);
        }
        return musicInfo;
    }

    private static CMusicInfo GetMusic(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_MusicInfoList.Count)
        {
            return m_MusicInfoList[nIndex];
        }
        return null;
    }
     
    public static bool PlayMusic = false;

    public static void DestroyMediaData()
    {
        m_MusicInfoList.Clear();
    }
}
