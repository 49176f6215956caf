using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Mall
{
    /// <summary>
    /// The special mall's module in MainLogic's set; its data is MallSpecialData's, and no reply of it is handled yet.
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
    }
}
