/*
 * Decodes the partner's wish list: a ushort count followed by that many uint item types, appended
 * to m_WishList.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// The item types on the partner's wish list.
    /// </summary>
    public class GameMsg_S2C_RequestCoupleWishRes : GameMsgBase
    {
        public List<uint> m_WishList = new List<uint>();

        public GameMsg_S2C_RequestCoupleWishRes()
            : base((int)GameMsgType.MSG_S2C_RequestCoupleWishRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // m_WishList is not cleared first, so a reused instance keeps its earlier entries. A
            // count of 0 adds nothing.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_WishList.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCoupleWishRes();
        }
    }
}
