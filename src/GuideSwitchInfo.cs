/*
 * Read-only ISecondFlagToWorld carrier holding the next UI flag and extra data, both supplied by
 * the caller.
 */
using LoveDance.Client.Common;

public class GuideSwitchInfo : ISecondFlagToWorld
{
    public GuideSwitchInfo(UIFlag flag, object exData)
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
