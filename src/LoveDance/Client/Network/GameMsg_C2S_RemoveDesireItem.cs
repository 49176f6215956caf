/*
 * Client request that removes one item from the desire list, identified by its uint type ID as the
 * only field.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_RemoveDesireItem : GameMsgBase
    {
        public uint m_nTypeID = 0;

        public GameMsg_C2S_RemoveDesireItem()
            : base((int)GameMsgType.MSG_C2S_RemoveDesireItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTypeID);

            return true;
        }
    }
}
