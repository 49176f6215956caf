/*
 * Decodes the reply after several items are used at once: a uint item type, a signed int count and
 * a string, read in that order into nTypeId, nCount and nStr.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// nStr is a text shown under the success text.
    /// </summary>
    public class GameMsg_S2C_UseMutipleItemSuc : GameMsgBase
    {
        public uint nTypeId = 0;
        public int nCount = 0;
        public string nStr = string.Empty;

        public GameMsg_S2C_UseMutipleItemSuc()
            : base((int)GameMsgType.MSG_S2C_UseMutipleItemSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nTypeId = DataIn.GetUInt();
            // This count is a signed int, unlike the ushort list counts used in the other messages
            // here.
            nCount = DataIn.GetInt();
            nStr = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UseMutipleItemSuc();
        }
    }
}
