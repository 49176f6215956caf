/*
 * Decodes a single bool that says whether the player's red envelopes go out anonymously. The field
 * stays false until doDecode reads it, and CreateMsg returns such an empty instance.
 */
namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// Whether the player's red envelopes go out anonymously.
    /// </summary>
    public class GameMsg_S2C_UpdateAnonymity : GameMsgBase
    {
        public bool m_IsAnonymity = false;

        public GameMsg_S2C_UpdateAnonymity()
            : base((int)GameMsgType.MSG_S2C_UpdateAnonymity)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsAnonymity = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateAnonymity();
        }
    }
}
