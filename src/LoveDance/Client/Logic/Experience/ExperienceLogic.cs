using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Experience
{
    /// <summary>
    /// Keeps ExperienceData in step with the server's trial card info, which answers
    /// GameMsg_C2S_ExperienceCardInfo and follows every purchase with a trial card.
    /// </summary>
    public class ExperienceLogic : BaseLogic
    {
        public ExperienceLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ExperienceLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ExperienceLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExperienceCardInfo, OnGetExperienceCardInfo);
        }

        private void OnGetExperienceCardInfo(GameMsgBase msg)
        {
            GameMsg_S2C_ExperienceCardInfo info = (GameMsg_S2C_ExperienceCardInfo)msg;
            ExperienceData.SerializeExperienceCardInfo(info.m_nHasUsedTime, info.m_ListUsedItem, info.m_nResetTime);
        }
    }
}
