/*
 * Decodes a wedding room state change as one bool read into m_IsValid, which is false before
 * doDecode runs. CreateMsg returns a new undecoded instance typed as GameMsgBase.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The wedding room became valid or not (m_IsValid).
    /// </summary>
    public class GameMsg_S2C_WeddingRoomStateChanged : GameMsgBase
    {
        public bool m_IsValid = false;

        public GameMsg_S2C_WeddingRoomStateChanged()
            : base((int)GameMsgType.MSG_S2C_WeddingRoomStateChanged)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsValid = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WeddingRoomStateChanged();
        }
    }
}
