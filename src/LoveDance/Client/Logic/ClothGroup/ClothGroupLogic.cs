using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.ClothGroup
{
    /// <summary>
    /// The cloth groups' module in MainLogic's set; the bag's window handles the select reply itself.
    /// </summary>
    public class ClothGroupLogic : BaseLogic
    {
        public ClothGroupLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ClothGroupLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ClothGroupLogic(netObserver);
        }
    }
}
