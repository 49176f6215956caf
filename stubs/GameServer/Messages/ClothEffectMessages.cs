// Stand-in of the game server: its side of the cloth effect messages, decoded as the client's doEncode writes them.
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The cloth (its column and slot) and the effect a seal is to put on it.
    /// </summary>
    public class GameMsg_C2S_ReplaceClothEffect : GameMsgBase
    {
        public ushort m_nColumn;
        public ushort m_nIndex;
        public uint m_nEffectId;

        public GameMsg_C2S_ReplaceClothEffect()
            : base((int)GameMsgType.MSG_C2S_ReplaceClothEffect)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nColumn = DataIn.GetUShort();
            m_nIndex = DataIn.GetUShort();
            m_nEffectId = DataIn.GetUInt();
            return true;
        }
    }
}
