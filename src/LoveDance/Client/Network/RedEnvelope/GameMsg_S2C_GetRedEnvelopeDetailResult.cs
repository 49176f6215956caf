/*
 * Server message with a red envelope's currency byte, sender name and amount as a signed int. A
 * ushort count of RedEnvelope_PlayerDetailInfo entries follows, each decoded from the buffer.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    /// <summary>
    /// A red envelope: its sender, currency (a Money_Type) and amount, and what each player who
    /// opened it got.
    /// </summary>
    public class GameMsg_S2C_GetRedEnvelopeDetailResult : GameMsgBase
    {
        public byte m_MoneyType = 0;
        public string m_strSenderName = string.Empty;
        public int m_MontyAmount = 0;
        public List<RedEnvelope_PlayerDetailInfo> m_ListPlayerDetailInfo = new List<RedEnvelope_PlayerDetailInfo>();

        public GameMsg_S2C_GetRedEnvelopeDetailResult()
            : base((int)GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The parts must be read in this order: byte, string, int, then the list.
            m_MoneyType = DataIn.GetByte();
            m_strSenderName = DataIn.GetPerfixString();
            m_MontyAmount = DataIn.GetInt();
            // Cleared before filling so a reused instance keeps only this envelope's entries; a
            // count of 0 leaves the list empty.
            m_ListPlayerDetailInfo.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RedEnvelope_PlayerDetailInfo item = new RedEnvelope_PlayerDetailInfo();
                item.doDecode(DataIn);
                m_ListPlayerDetailInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRedEnvelopeDetailResult();
        }
    }
}
