/*
 * Decodes MSG_S2C_GetCoolDown into ItemCoolDown entries, read as a ushort count followed by that
 * many self-decoding records.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.CoolDownData;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The cooldowns of the player's items.
    /// </summary>
    public class GameMsg_S2C_GetCoolDown : GameMsgBase
    {
        public List<ItemCoolDown> m_ListCoolDownData = new List<ItemCoolDown>();

        public GameMsg_S2C_GetCoolDown()
            : base((int)GameMsgType.MSG_S2C_GetCoolDown)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared before filling so old cooldowns don't survive a second decode on the same
            // instance.
            m_ListCoolDownData.Clear();
            ushort listCoolDownDataCount = DataIn.GetUShort();
            for (int i = 0; i < listCoolDownDataCount; i++)
            {
                ItemCoolDown item = new ItemCoolDown();
                // Each ItemCoolDown reads its own bytes, so its layout decides where the next
                // entry starts.
                item.doDecode(DataIn);
                m_ListCoolDownData.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoolDown();
        }
    }
}
