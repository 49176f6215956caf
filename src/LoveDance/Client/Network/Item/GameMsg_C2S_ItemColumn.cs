/*
 * Builds a request carrying two ushort values, the column and then the slot index. doEncode writes
 * them in that order, and that order is the wire layout.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Opens the slot nAddIndex of the column nColumn.
    /// </summary>
    public class GameMsg_C2S_ItemColumn : GameMsgBase
    {
        public ushort nColumn = 0;
        public ushort nAddIndex = 0;

        public GameMsg_C2S_ItemColumn()
            : base((int)GameMsgType.MSG_C2S_ItemColumn)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nAddIndex);

            return true;
        }
    }
}
