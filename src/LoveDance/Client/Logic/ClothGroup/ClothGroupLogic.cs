using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.ClothGroup
{
    /// <summary>
    /// The cloth groups' module in MainLogic's set: a group chosen is kept as the one worn, and the bag's
    /// window (ItemBag_ClothGroup) told to put its clothes on.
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

        public override void RegistNetMessage()
        {
            NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_SelectClothGroupRes, OnSelectClothGroupRes);
        }

        private void OnSelectClothGroupRes(GameMsgBase msg)
        {
            GameMsg_S2C_SelectClothGroupRes res = msg as GameMsg_S2C_SelectClothGroupRes;
            if (res != null && res.m_Group != null)
            {
                ClothGroupData.SelectClothGroup(res.m_Group);
                Messenger.Broadcast("ClothGroup_SelectGroup", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }
}
