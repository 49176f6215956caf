namespace LoveDance.Client.Network
{
    /// <summary>
    /// One row per cloth slot (ItemCloth_Type as index): column 0 is the item's column, 1 its slot;
    /// -1 in both leaves the slot as it is. Written as a ushort row count, then two shorts a row.
    /// </summary>
    public class GameMsg_C2S_ChangeEquip : GameMsgBase
    {
        public short[,] itemList = null;

        public GameMsg_C2S_ChangeEquip()
            : base((int)GameMsgType.MSG_C2S_ChangeEquip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            int rows = (itemList != null) ? itemList.GetLength(0) : 0;
            DataOut.PutUShort((ushort)rows);
            for (int n = 0; n < rows; n++)
            {
                DataOut.PutShort(itemList[n, 0]);
                DataOut.PutShort(itemList[n, 1]);
            }

            return true;
        }
    }
}
