/*
 * Server message whose whole body is one PlayerSettingInfo; doDecode hands the buffer straight to
 * it.
 */
namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The settings the server keeps for the role.
    /// </summary>
    public class GameMSG_S2C_SendPlayerSetting : GameMsgBase
    {
        /// <summary>
        /// Created with the message, so doDecode has an object to fill without allocating one.
        /// </summary>
        public PlayerSettingInfo m_data = new PlayerSettingInfo();

        public GameMSG_S2C_SendPlayerSetting()
            : base((int)GameMsgType.MSG_S2C_SendPlayerSetting)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_data.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_SendPlayerSetting();
        }
    }
}
