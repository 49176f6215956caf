/*
 * Decodes the notice that a guest entered the amusement room. The whole payload is passed to
 * AmusementPlayer's own decoder.
 */
namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// A guest entered the amusement room.
    /// </summary>
    public class GameMsg_S2C_EnterAmusementPlayer : GameMsgBase
    {
        public AmusementPlayer m_PlayerInfo = new AmusementPlayer();

        public GameMsg_S2C_EnterAmusementPlayer()
            : base((int)GameMsgType.MSG_S2C_EnterAmusementPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // m_PlayerInfo is created together with the message, so it is never null here.
            // AmusementPlayer.doDecode sets the field layout.
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterAmusementPlayer();
        }
    }
}
