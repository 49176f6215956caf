/*
 * Decodes the server's online-reward failure. doDecode reads one string with GetPerfixString into
 * m_strErr, and CreateMsg returns a new undecoded instance typed as GameMsgBase.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SystemSetting
{
    /// <summary>
    /// m_strErr is the key of the tips text to show.
    /// </summary>
    public class GameMsg_S2C_GetOnlineRewardFail : GameMsgBase
    {
        public string m_strErr = string.Empty;

        public GameMsg_S2C_GetOnlineRewardFail()
            : base((int)GameMsgType.MSG_S2C_GetOnlineRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Until this runs, m_strErr stays empty.
            m_strErr = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOnlineRewardFail();
        }
    }
}
