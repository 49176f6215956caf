/*
 * Decodes MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult: a ushort count, then that many
 * CoupleRedEnvelopeGiftInfo records, each reading its own fields.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The red envelopes the couple was given at their wedding, one entry a giver.
    /// </summary>
    public class GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult : GameMsgBase
    {
        /// <summary>
        /// Entries keep the order in which they were sent.
        /// </summary>
        public List<CoupleRedEnvelopeGiftInfo> m_GiftList = new List<CoupleRedEnvelopeGiftInfo>();

        public GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // With a count of 3, three records are decoded back to back; a count of 0 adds
            // nothing.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                // A new object per record, so list entries never share state.
                CoupleRedEnvelopeGiftInfo item = new CoupleRedEnvelopeGiftInfo();
                item.doDecode(DataIn);
                m_GiftList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult();
        }
    }
}
