/*
 * Decodes MSG_S2C_GetDesireListSuc into a list of uint item types, sent as a ushort count then the
 * values.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The item types on the player's wish list.
    /// </summary>
    public class GameMsg_S2C_GetDesireListSuc : GameMsgBase
    {
        public List<uint> mListWish = new List<uint>();

        public GameMsg_S2C_GetDesireListSuc()
            : base((int)GameMsgType.MSG_S2C_GetDesireListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared so a reused instance holds only this message's wish list; a count of 2 reads
            // two uints, a count of 0 reads none.
            mListWish.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                mListWish.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDesireListSuc();
        }
    }
}
