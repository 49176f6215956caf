/*
 * Decodes a player's request to be bought mall goods: the asker's id and name, the message words,
 * the goods by id, then a count followed by that many goods id and picked price option pairs.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A player asks the player for goods: who, the words, the goods by id and, by id, the price
    /// option the asker picked.
    /// </summary>
    public class GameMsg_S2C_MallMallBeAskedFor : GameMsgBase
    {
        public uint nAskForRoleID = 0;
        public string strAskForRoleName = string.Empty;
        public string strInfo = string.Empty;
        public XQHashtable aGoodMap = new XQHashtable();
        public Dictionary<uint, byte> dSelIndices = new Dictionary<uint, byte>();

        public GameMsg_S2C_MallMallBeAskedFor()
            : base((int)GameMsgType.MSG_S2C_MallMallBeAskedFor)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nAskForRoleID = DataIn.GetUInt();
            strAskForRoleName = DataIn.GetPerfixString();
            strInfo = DataIn.GetPerfixString();
            // The fields are read in the server's send order, so the goods map must come before
            // the option count.
            aGoodMap = MallGood.DecodeMap(DataIn);
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                uint goodsID = DataIn.GetUInt();
                // A goods id sent twice keeps the option read last.
                dSelIndices[goodsID] = DataIn.GetByte();
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallBeAskedFor();
        }
    }
}
