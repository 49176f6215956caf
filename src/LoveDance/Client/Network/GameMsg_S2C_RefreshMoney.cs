/*
 * Decodes nMoney as one unsigned int, the only field in the body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_RefreshMoney : GameMsgBase
    {
        /// <summary>
        /// Unsigned, so the amount read lies between 0 and 4294967295.
        /// </summary>
        public uint nMoney = 0;

        public GameMsg_S2C_RefreshMoney()
            : base((int)GameMsgType.MSG_S2C_RefreshMoney)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // One read covers the whole body.
            nMoney = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshMoney();
        }
    }
}
