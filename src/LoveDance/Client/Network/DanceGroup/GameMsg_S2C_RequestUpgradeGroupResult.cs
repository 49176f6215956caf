/*
 * Server reply to upgrading the group: a result byte, the level, then three 32-bit resource caps.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nResult 0: the group rose to m_nCurLevel with these resource limits; else the tips number.
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeGroupResult : GameMsgBase
    {
        public byte m_nResult = 0;
        public ushort m_nCurLevel = 0;
        public uint m_nNewMaxResA = 0;
        public uint m_nNewMaxResB = 0;
        public uint m_nNewMaxResC = 0;

        public GameMsg_S2C_RequestUpgradeGroupResult()
            : base((int)GameMsgType.MSG_S2C_RequestUpgradeGroupResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // All five fields are read regardless of the result, so on failure the level and caps
            // hold whatever the payload carried.
            m_nResult = DataIn.GetByte();
            m_nCurLevel = DataIn.GetUShort();
            m_nNewMaxResA = DataIn.GetUInt();
            m_nNewMaxResB = DataIn.GetUInt();
            m_nNewMaxResC = DataIn.GetUInt();

            return true;
        }

        /// <summary>
        /// Factory for an instance whose fields are all zero.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeGroupResult();
        }
    }
}
