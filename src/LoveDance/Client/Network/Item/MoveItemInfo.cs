using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// An item's place in the bag or the storage: its column and slot.
    /// </summary>
    public class MoveItemInfo
    {
        public ushort mColumn = 0;
        public ushort mIndex = 0;

        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(mColumn);
            DataOut.PutUShort(mIndex);
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            mColumn = DataIn.GetUShort();
            mIndex = DataIn.GetUShort();
        }
    }
}
