using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// Another dancer's combo bonus changed: the dancer's position, the round, the mark so far and
    /// the combo count.
    /// </summary>
    public class GameMsg_S2C_SyncEffectState : GameMsgBase
    {
        public byte m_nDancerPos = 0;
        public byte m_nRound = 0;
        public uint m_nMark = 0;
        public ushort m_nSpecial = 0;

        public GameMsg_S2C_SyncEffectState()
            : base((int)GameMsgType.MSG_S2C_SyncEffectState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDancerPos = DataIn.GetByte();
            m_nRound = DataIn.GetByte();
            m_nMark = DataIn.GetUInt();
            m_nSpecial = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncEffectState();
        }
    }
}
