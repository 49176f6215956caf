/*
 * Client request to upgrade the group. It has no fields and doesn't override doEncode.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_RequestUpgradeGroup : GameMsgBase
    {
        public GameMsg_C2S_RequestUpgradeGroup()
            : base((int)GameMsgType.MSG_C2S_RequestUpgradeGroup)
        {
        }
    }
}
