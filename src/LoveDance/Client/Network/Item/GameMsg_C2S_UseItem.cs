/*
 * Asks the server to use the item at a given column and slot, sent as two ushort values in that
 * order.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    public class GameMsg_C2S_UseItem : GameMsgBase
    {
        public ushort nColumn = 0;
        public ushort nIndex = 0;

        public GameMsg_C2S_UseItem()
            : base((int)GameMsgType.MSG_C2S_UseItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nIndex);

            return true;
        }
    }
}
