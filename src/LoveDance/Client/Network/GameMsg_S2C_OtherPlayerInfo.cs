/*
 * Decodes another player's card sent back by the server. Every field is read by
 * PlayerCardInfo.doDecode, so this class adds nothing to the body layout.
 */
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The card of the player asked for (GameMsg_C2S_AskPlayerInfo).
    /// </summary>
    public class GameMsg_S2C_OtherPlayerInfo : GameMsgBase
    {
        public PlayerCardInfo m_PlayerInfo = new PlayerCardInfo();

        public GameMsg_S2C_OtherPlayerInfo()
            : base((int)GameMsgType.MSG_S2C_OtherPlayerInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // PlayerCardInfo consumes the body itself; nothing is read before or after it, so the
            // card must be all the message holds.
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            // A new message, and with it a new PlayerCardInfo, is made for each receipt.
            return new GameMsg_S2C_OtherPlayerInfo();
        }
    }
}
