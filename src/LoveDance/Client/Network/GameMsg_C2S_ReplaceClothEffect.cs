/*
 * Client request to put effect m_nEffectId on the cloth at a given column and slot. The two ushort
 * positions are written before the uint effect ID, and the reader must take them in that order.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_ReplaceClothEffect : GameMsgBase
    {
        public ushort m_nClothColumn = 0;
        public ushort m_nClothSlot = 0;
        public uint m_nEffectId = 0;

        public GameMsg_C2S_ReplaceClothEffect()
            : base((int)GameMsgType.MSG_C2S_ReplaceClothEffect)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nClothColumn);
            DataOut.PutUShort(m_nClothSlot);
            DataOut.PutUInt(m_nEffectId);

            return true;
        }
    }
}
