using LoveDance.Client.Network.Music;

/// <summary>
/// The chosen song's name, from the music board.
/// </summary>
public static partial class RoomData
{
    static partial void RefreshSongInfo()
    {
        CMusicInfo info = CMusicInfoManager.MusicDataMgr.GetMusicByID(ChoosedSongID);
        ChoosedSongName = info != null ? info.m_strMusicName : string.Empty;
    }
}
