/*
 * Decodes the server's red envelope list reply: two flags, then a ushort count followed by that
 * many RedEnvelopeInfo records, each decoding itself from the same buffer in turn. The reads must
 * stay in this order to match the bytes the server writes.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// The red envelopes the player can see, and whether the player sends anonymously.
    /// </summary>
    public class GameMsg_S2C_GetRedEnvelopeListResult : GameMsgBase
    {
        public bool m_IsAnonymity = false;
        public bool m_IsOpen = false;
        public List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();

        public GameMsg_S2C_GetRedEnvelopeListResult()
            : base((int)GameMsgType.MSG_S2C_GetRedEnvelopeListResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsAnonymity = DataIn.GetBool();
            m_IsOpen = DataIn.GetBool();
            // Clearing first keeps a reused instance from holding envelopes from an earlier
            // decode.
            m_ListRedEnvelopeInfo.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RedEnvelopeInfo item = new RedEnvelopeInfo();
                item.doDecode(DataIn);
                m_ListRedEnvelopeInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRedEnvelopeListResult();
        }
    }
}
