/*
 * Sends the new contents of a saved outfit: its byte id, a ushort count, and then each
 * ClothGroupItemInfo written by its own doEncode, in list order.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.ClothGroup;

namespace LoveDance.Client.Network.Item
{
    public class GameMsg_C2S_UpdateClothGroup : GameMsgBase
    {
        public byte m_nUpdateGroup = 0;
        public List<ClothGroupItemInfo> m_listClothItem = new List<ClothGroupItemInfo>();

        public GameMsg_C2S_UpdateClothGroup()
            : base((int)GameMsgType.MSG_C2S_UpdateClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUpdateGroup);
            // The count comes before the items; an empty list sends only the id and a count of 0.
            DataOut.PutUShort((ushort)m_listClothItem.Count);
            for (int n = 0; n < m_listClothItem.Count; n++)
            {
                m_listClothItem[n].doEncode(DataOut);
            }

            return true;
        }
    }
}
