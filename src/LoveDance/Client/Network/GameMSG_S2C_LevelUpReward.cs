/*
 * Decodes MSG_S2C_LevelUpReward, whose body is a single ushort VIP level, into m_nVIPLevel.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The player's VIP level went up to m_nVIPLevel.
    /// </summary>
    public class GameMSG_S2C_LevelUpReward : GameMsgBase
    {
        public ushort m_nVIPLevel = 0;

        public GameMSG_S2C_LevelUpReward()
            : base((int)GameMsgType.MSG_S2C_LevelUpReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Read as a ushort, so the level ranges from 0 to 65535; doDecode always returns true.
            m_nVIPLevel = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_LevelUpReward();
        }
    }
}
