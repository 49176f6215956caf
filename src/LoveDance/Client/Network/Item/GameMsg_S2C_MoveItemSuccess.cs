/*
 * Decodes the success reply to a move: a ushort count, then that many MoveItemInfo records, each
 * of which decodes itself, collected in order into mListMoveItemDestInfo. MoveItemInfo is the same
 * type that GameMsg_C2S_MoveItem encodes for the request.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Where the moved items went.
    /// </summary>
    public class GameMsg_S2C_MoveItemSuccess : GameMsgBase
    {
        public List<MoveItemInfo> mListMoveItemDestInfo = new List<MoveItemInfo>();

        public GameMsg_S2C_MoveItemSuccess()
            : base((int)GameMsgType.MSG_S2C_MoveItemSuccess)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first, so decoding into a reused instance never mixes in destinations from
            // an earlier message.
            mListMoveItemDestInfo.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                MoveItemInfo item = new MoveItemInfo();
                item.doDecode(DataIn);
                mListMoveItemDestInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoveItemSuccess();
        }
    }
}
