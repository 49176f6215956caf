/*
 * Asks to feed a pet a number of some item.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_RequestFeeding : GameMsgBase
    {
        public uint m_nFeedPetID = 0;
        public uint m_nFeedItemID = 0;
        public int m_nFeedItemCount = 0;

        public GameMsg_C2S_RequestFeeding()
            : base((int)GameMsgType.MSG_C2S_RequestFeeding)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Twelve bytes in this order: pet ID, item ID, item count, four bytes each.
            DataOut.PutUInt(m_nFeedPetID);
            DataOut.PutUInt(m_nFeedItemID);
            DataOut.PutInt(m_nFeedItemCount);

            return true;
        }
    }
}
