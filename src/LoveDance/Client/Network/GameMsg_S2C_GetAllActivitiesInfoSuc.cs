/*
 * Decodes the server's full list of activities in one pass. Each field object reads its own record
 * from the shared buffer in turn, so the order of the doDecode calls must match the order in which
 * the records arrive. A reader that takes too many or too few bytes shifts every record after it.
 * Afterwards the message holds all thirteen records for its handler to read.
 */
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Network.Activity;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Every activity, one record after the other in this fixed order; a record starts with its
    /// type byte, and a closed activity is that byte alone (any other value). ActivityLogic keeps
    /// them in AllActivityData.
    /// </summary>
    public class GameMsg_S2C_GetAllActivitiesInfoSuc : GameMsgBase
    {
        public FresherRewardData m_FresherRewardData = new FresherRewardData();
        public ChargeRewardActivityInfo m_ChargeRewardInfo = new ChargeRewardActivityInfo();
        public ItemRewardActivityInfo m_ItemRewardInfo = new ItemRewardActivityInfo();
        public PlainTextActivityInfo m_PlainTextInfo = new PlainTextActivityInfo();
        public HourlyOnlineActivityInfo m_HourlyOnlineInfo = new HourlyOnlineActivityInfo();
        public OnLineTimeRewardInfo m_OnLineTimeInfo = new OnLineTimeRewardInfo();
        public ProprietaryActivityInfo m_ProprietaryInfo = new ProprietaryActivityInfo();
        public SpendRewardActivityInfo m_SpendRewardInfo = new SpendRewardActivityInfo();
        /// <summary>
        /// The same class is built twice, once with MallShare and once with StudioShare passed in,
        /// for the two share records.
        /// </summary>
        public CMallShareActivityInfo m_MallShareInfo = new CMallShareActivityInfo(ActivityType.MallShare);
        public CMallShareActivityInfo m_StudioShareInfo = new CMallShareActivityInfo(ActivityType.StudioShare);
        public CumulativeSpendForMedalActivityInfo m_MedalSpendInfo = new CumulativeSpendForMedalActivityInfo();
        public BuyItemGotMedalActivityInfo m_MedalBuyItemInfo = new BuyItemGotMedalActivityInfo();
        public RedEnvelopeActivityInfo m_RedEnvelopeInfo = new RedEnvelopeActivityInfo();

        public GameMsg_S2C_GetAllActivitiesInfoSuc()
            : base((int)GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc)
        {
        }

        /// <summary>
        /// The fresher (sign-in) gift first, with its own open flag, then the activities.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each call moves DataIn past its own record, so the next call starts where this one
            // stopped. Moving or dropping a line misreads every record after it.
            m_FresherRewardData.doDecode(DataIn);
            m_ChargeRewardInfo.doDecode(DataIn);
            m_ItemRewardInfo.doDecode(DataIn);
            m_PlainTextInfo.doDecode(DataIn);
            m_HourlyOnlineInfo.doDecode(DataIn);
            m_OnLineTimeInfo.doDecode(DataIn);
            m_ProprietaryInfo.doDecode(DataIn);
            m_SpendRewardInfo.doDecode(DataIn);
            m_MallShareInfo.doDecode(DataIn);
            m_StudioShareInfo.doDecode(DataIn);
            m_MedalSpendInfo.doDecode(DataIn);
            m_MedalBuyItemInfo.doDecode(DataIn);
            m_RedEnvelopeInfo.doDecode(DataIn);

            return true;
        }

        /// <summary>
        /// Builds a new message whose fields keep their empty defaults until doDecode runs.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAllActivitiesInfoSuc();
        }
    }
}
