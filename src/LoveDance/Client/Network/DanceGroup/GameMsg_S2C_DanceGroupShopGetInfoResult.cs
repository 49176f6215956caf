/*
 * Server reply listing dance group shop entries after a 16-bit error code.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The dance group shop; the client shows its entries when m_nErrorCode is 0.
    /// </summary>
    public class GameMsg_S2C_DanceGroupShopGetInfoResult : GameMsgBase
    {
        public ushort m_nErrorCode = 0;
        public List<DanceGroupShopItemInfo> m_ListShopItem = new List<DanceGroupShopItemInfo>();

        public GameMsg_S2C_DanceGroupShopGetInfoResult()
            : base((int)GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            // The count and entries are read whatever the error code is, so a nonzero code with a
            // count of 0 still parses to an empty list.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                // Each entry is a fresh DanceGroupShopItemInfo that reads its own fields; the list
                // is appended to, not cleared.
                DanceGroupShopItemInfo item = new DanceGroupShopItemInfo();
                item.doDecode(DataIn);
                m_ListShopItem.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupShopGetInfoResult();
        }
    }
}
