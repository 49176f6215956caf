using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The role of the session enters the world. Besides the payment string ("account_server") it
    /// carries the role's data as named buffers ("Attribute", "Item", "Gene", "BGM", "VIP", ...), each
    /// read by the module that owns it through GetPacketBuffer.
    /// </summary>
    public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
    {
        public string m_strPayment = string.Empty;

        private readonly Dictionary<string, byte[]> m_Buffers = new Dictionary<string, byte[]>();

        public GameMsg_S2C_CreateRoleSuc()
            : base((int)GameMsgType.MSG_S2C_CreateRoleSuc)
        {
        }

        /// <summary>
        /// A reader over the named buffer; null when the message does not carry it.
        /// </summary>
        public NetReadBuffer GetPacketBuffer(string strKey)
        {
            byte[] data;
            if (m_Buffers.TryGetValue(strKey, out data))
            {
                return new NetReadBuffer(data);
            }
            return null;
        }

        /// <summary>
        /// Payment string, then a count of buffers, each a name and a ushort byte count with its bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strPayment = DataIn.GetPerfixString();

            ushort count = DataIn.GetUShort();
            for (int n = 0; n < count; n++)
            {
                string key = DataIn.GetPerfixString();
                ushort length = DataIn.GetUShort();
                m_Buffers[key] = DataIn.GetBytes(length);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoleSuc();
        }
    }
}
