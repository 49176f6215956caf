/*
 * Reads one daily activeness task from the network buffer.
 */
using LoveDance.Client.Logic.Activeness;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// A daily task: done CurrentValue of MinValue times; it gives ActivenessValue points.
    /// </summary>
    public class ActivenessItemInfo
    {
        public EActivenessCondition Condition = EActivenessCondition.None;
        public uint ActivenessValue = 0;
        public uint CurrentValue = 0;
        public uint MinValue = 0;
        public string Detail = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            Condition = (EActivenessCondition)DataIn.GetByte();
            ActivenessValue = DataIn.GetUInt();
            CurrentValue = DataIn.GetUInt();
            MinValue = DataIn.GetUInt();
            Detail = DataIn.GetPerfixString();
        }
    }
}
