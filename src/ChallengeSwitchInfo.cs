/*
 * Read-only ISecondFlagToWorld carrier holding the next UI flag and optional extra data, which
 * defaults to null.
 */
using LoveDance.Client.Common;

public class ChallengeSwitchInfo : ISecondFlagToWorld
{
    public ChallengeSwitchInfo(UIFlag flag, object exData = null)
    {
        NextUIFlag = flag;
        ExData = exData;
    }

    #region ISecondFlagToWorld
    public UIFlag NextUIFlag
    {
        get;
        private set;
    }

    public object ExData
    {
        get;
        private set;
    }
    #endregion
}
