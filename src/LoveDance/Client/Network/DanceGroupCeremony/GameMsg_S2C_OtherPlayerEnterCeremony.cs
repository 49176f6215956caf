/*
 * Reports a player entering the ceremony room. doDecode hands the buffer to the
 * CeremonyPlayerShowInfo created with the message, so that type's layout decides what is read.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// Another player came into the ceremony room.
    /// </summary>
    public class GameMsg_S2C_OtherPlayerEnterCeremony : GameMsgBase
    {
        public CeremonyPlayerShowInfo m_PlayerInfo = new CeremonyPlayerShowInfo();

        public GameMsg_S2C_OtherPlayerEnterCeremony()
            : base((int)GameMsgType.MSG_S2C_OtherPlayerEnterCeremony)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Decodes into the instance made with the field; no new object is created here.
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OtherPlayerEnterCeremony();
        }
    }
}
