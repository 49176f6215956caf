/*
 * Server notice that an achievement was completed, decoded as a 16-bit achievement ID followed by
 * a 32-bit completion time; CreateMsg returns an empty instance for decoding to fill.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Achieve
{
    public class GameMsg_S2C_AchievementCompleted : GameMsgBase
    {
        public GameMsg_S2C_AchievementCompleted()
            : base((int)GameMsgType.MSG_S2C_AchievementCompleted)
        {

        }

        public ushort m_nID = 0;
        public uint m_nCompleteTime = 0;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUShort();
            m_nCompleteTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AchievementCompleted();
        }
    }
}
