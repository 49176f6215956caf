/*
 * Decodes the role's experience as one unsigned int.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// The role's experience in its level now.
    /// </summary>
    public class GameMsg_S2C_RefreshExp : GameMsgBase
    {
        public uint m_nExp = 0;

        public GameMsg_S2C_RefreshExp()
            : base((int)GameMsgType.MSG_S2C_RefreshExp)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is only this value; no level is read here, so code that needs the level
            // must get it from elsewhere.
            m_nExp = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            // New instance per receipt.
            return new GameMsg_S2C_RefreshExp();
        }
    }
}
