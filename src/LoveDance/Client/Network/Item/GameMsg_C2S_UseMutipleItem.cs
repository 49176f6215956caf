using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Uses nCount of the item type nItemId found at the column and slot.
    /// </summary>
    public class GameMsg_C2S_UseMutipleItem : GameMsgBase
    {
        public ushort nColumn = 0;
        public ushort nIndex = 0;
        public uint nItemId = 0;
        public int nCount = 0;

        public GameMsg_C2S_UseMutipleItem()
            : base((int)GameMsgType.MSG_C2S_UseMutipleItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nIndex);
            DataOut.PutUInt(nItemId);
            DataOut.PutInt(nCount);

            return true;
        }
    }
}
