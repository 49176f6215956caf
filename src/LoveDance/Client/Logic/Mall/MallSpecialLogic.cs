/*
 * Registers one handler with the observer. It copies the group-buying and limited-edition state,
 * title and countdown from each MSG_S2C_MallSpecialInfo reply into the static MallSpecialData.
 * RegistNetMessage must run before the reply arrives, or the data is never filled.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Logic.Mall
{
    /// <summary>
    /// The special mall's module in MainLogic's set: it keeps the sales' state, title and time left in
    /// MallSpecialData.
    /// </summary>
    public class MallSpecialLogic : BaseLogic
    {
        public MallSpecialLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MallSpecialLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MallSpecialLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MallSpecialInfo, OnMallSpecialInfo);
        }

        private void OnMallSpecialInfo(GameMsgBase msg)
        {
            // The cast is unchecked; the handler relies on being registered only for this message
            // type. Each reply overwrites all six fields, so no older value survives.
            GameMsg_S2C_MallSpecialInfo info = (GameMsg_S2C_MallSpecialInfo)msg;
            MallSpecialData.m_GroupBuyingState = info.m_GroupBuyingState;
            MallSpecialData.m_GroupBuyingTitle = info.m_GroupBuyingTitle;
            MallSpecialData.m_GroupBuyingCD = info.m_GroupBuyingCD;
            MallSpecialData.m_LimitedEditionState = info.m_LimitedEditionState;
            MallSpecialData.m_LimitedEditionTitle = info.m_LimitedEditionTitle;
            MallSpecialData.m_LimitedEditionCD = info.m_LimitedEditionCD;
        }
    }
}
