/*
 * Decodes the answer to an info center fetch: an error byte, then a ushort count and one
 * InfoCenterTranFull per entry, each decoding itself. The count is read even when the error byte
 * is non-zero; with a zero count no entries are read.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.MsgBox
{
    /// <summary>
    /// The info center entries asked for; m_nError non-zero: none.
    /// </summary>
    public class GameMsg_S2C_InfoCenterGetIDRes : GameMsgBase
    {
        public byte m_nError = 0;
        public List<InfoCenterTranFull> m_listInfos = new List<InfoCenterTranFull>();

        public GameMsg_S2C_InfoCenterGetIDRes()
            : base((int)GameMsgType.Msg_S2C_InfoCenterGetIDRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                InfoCenterTranFull info = new InfoCenterTranFull();
                info.doDecode(DataIn);
                m_listInfos.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterGetIDRes();
        }
    }
}
