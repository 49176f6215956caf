/*
 * Decodes MSG_S2C_GetAllBuff into a list of GeneData entries: a ushort count, then that many
 * entries that each decode themselves.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Gene;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// Every buff (gene) the player holds.
    /// </summary>
    public class GameMsg_S2C_GetAllBuff : GameMsgBase
    {
        public List<GeneData> m_ListBuffData = new List<GeneData>();

        public GameMsg_S2C_GetAllBuff()
            : base((int)GameMsgType.MSG_S2C_GetAllBuff)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first, so the list reflects only this message and a count of 0 leaves it
            // empty.
            m_ListBuffData.Clear();
            ushort listBuffDataCount = DataIn.GetUShort();
            for (int i = 0; i < listBuffDataCount; i++)
            {
                // A fresh GeneData per entry; reusing one would make every list slot the same
                // object.
                GeneData item = new GeneData();
                item.doDecode(DataIn);
                m_ListBuffData.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAllBuff();
        }
    }
}
