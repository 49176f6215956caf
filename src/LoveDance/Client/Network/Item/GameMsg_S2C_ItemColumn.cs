/*
 * Decodes the reply to a slot-opening request: a result byte, the affected column as a ushort, and
 * an error string. All three are read in this order on every message, even when nResult is 0 and
 * szError goes unused.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// nResult 0 is success; otherwise szError is the key of the tips text.
    /// </summary>
    public class GameMsg_S2C_ItemColumn : GameMsgBase
    {
        public byte nResult = 0;
        public ushort nColumn = 0;
        public string szError = string.Empty;

        public GameMsg_S2C_ItemColumn()
            : base((int)GameMsgType.MSG_S2C_ItemColumn)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            nColumn = DataIn.GetUShort();
            szError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemColumn();
        }
    }
}
