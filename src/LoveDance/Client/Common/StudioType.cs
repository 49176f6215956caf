using System;

namespace LoveDance.Client.Common
{
     //照相类型枚举
    public enum StudioType
    {
        //空状态
        None,
        //单人照
        Single,
        //双人照
        Multiple,
        //情侣照
        Lover,
        //明星照
        Star,
        /// <summary>
        /// Max is 5, one past Star; None 0 is the default.
        /// </summary>
        Max,
    }
}
