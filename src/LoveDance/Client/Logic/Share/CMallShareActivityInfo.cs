/*
 * Decodes a share activity record. The share fields follow the common activity fields only when
 * the decoded activity type equals the type passed to the constructor, so one class serves more
 * than one activity type.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;

namespace LoveDance.Client.Logic.Share
{
    /// <summary>
    /// A share activity (mall or studio, by the type given): whether the first share still earns
    /// its reward.
    /// </summary>
    public class CMallShareActivityInfo : CActivityCommonInfo
    {
        private byte m_SelfType = 0;
        public bool m_IsOpenShare = false;
        public bool m_IsAlreadyGet = false;
        public CMallShareActivity m_MallShareInfo = new CMallShareActivity();

        public CMallShareActivityInfo(byte selfType)
        {
            m_SelfType = selfType;
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            // On a different type the share fields keep their previous values and nothing more is
            // read from the buffer.
            if (this.CheckSelfActivityType())
            {
                m_IsOpenShare = DataIn.GetBool();
                m_IsAlreadyGet = DataIn.GetBool();
                m_MallShareInfo.doDecode(DataIn);
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == m_SelfType);
        }
    }
}
