using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// The handlers act on the message type alone; the body is empty.
    /// </summary>
    public class GameMsg_S2C_RequestSetClothEffectState : GameMsgBase
    {
        public GameMsg_S2C_RequestSetClothEffectState()
            : base((int)GameMsgType.MSG_S2C_RequestSetClothEffectState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetClothEffectState();
        }
    }
}
