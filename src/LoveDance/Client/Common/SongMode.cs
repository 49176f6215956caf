namespace LoveDance.Client.Common
{
    /// <summary>
    /// 音舞模式
    /// </summary>
    public enum SongMode
    {
        None = 0,
        Taiko = 1,          //太鼓
        Tradition = 2,      //传统跳舞
        Osu = 3,            //Osu,
        Rhythm = 4,         //节拍器
        HeartBeat = 5,       //Audition(即心动节拍)

        Audition = 6,       //新Audition
        Rainbow = 7,
        SuperOsu = 8,       //新OSU

        /// <summary>
        /// Max is 9, one past SuperOsu at 8; HeartBeat 5 and Audition 6 are distinct values.
        /// </summary>
        Max = 9,
    }
}
