/*
 * Server notice of the group's activity star after power is added, decoded as a 16-bit level
 * followed by a 32-bit current value.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The group's star now: its level and power.
    /// </summary>
    public class GameMsg_S2C_DanceGroupActivityStarAddPowerNotify : GameMsgBase
    {
        public ushort m_nStarLevel = 0;
        public uint m_nCurrentValue = 0;

        public GameMsg_S2C_DanceGroupActivityStarAddPowerNotify()
            : base((int)GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Level first, then value; the level holds 0 to 65535 and the value 0 to 4294967295.
            m_nStarLevel = DataIn.GetUShort();
            m_nCurrentValue = DataIn.GetUInt();

            return true;
        }

        /// <summary>
        /// Factory for a fresh instance.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupActivityStarAddPowerNotify();
        }
    }
}
