using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.MonthCard
{
    /// <summary>
    /// The month card's module in MainLogic's set; the month card is asked for at login (GameMsg_C2S_RequestMonthCard) and no reply of it is handled yet.
    /// </summary>
    public class MonthCardLogic : BaseLogic
    {
        public MonthCardLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static MonthCardLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MonthCardLogic(netObserver);
        }
    }
}
