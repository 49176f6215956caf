/*
 * Carries the success answer to a studio player state change: doDecode reads one byte into m_State
 * and always returns true, and CreateMsg gives a fresh instance.
 */
namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// m_State is the StudioPlayerState the role is in now.
    /// </summary>
    public class GameMsg_S2C_StudioChangePlayerStateSuc : GameMsgBase
    {
        public byte m_State = 0;

        public GameMsg_S2C_StudioChangePlayerStateSuc()
            : base((int)GameMsgType.MSG_S2C_StudioChangePlayerStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_State = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioChangePlayerStateSuc();
        }
    }
}
