using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

public class AuditionShowTime
{
    /// <summary>
    /// Measured in rounds, 1-based. The match turns these into seconds from the timeline start.
    /// </summary>
    public int BeginTime;//抢镜开始时间
    public int EndTime;//抢镜结束时间
}

public class AuditionBallInfo
{
    public AuditionBallType m_BallType;//球的类型
    public bool m_bIsReverse;//球的反转
}

public class AuditionRoundInfo
{
    public int RoundNO;
    public List<AuditionBallInfo> BallList = new List<AuditionBallInfo>();

    public bool m_bAllEmpty = true;
}
