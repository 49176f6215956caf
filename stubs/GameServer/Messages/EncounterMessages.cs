// Stand-in of the game server: its side of encounters, encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The encounter room: its two guests (the first hosts), players who walk, with their VIP and items and
    /// no genes, dance group or pet.
    /// </summary>
    public class GameMsg_S2C_RequestEncounterMatchSuc : GameMsgBase
    {
        private readonly List<Role> m_Guests;
        private readonly byte[][] m_Items;

        public GameMsg_S2C_RequestEncounterMatchSuc(List<Role> guests, params byte[][] items)
            : base((int)GameMsgType.MSG_S2C_RequestEncounterMatchSuc)
        {
            m_Guests = guests;
            m_Items = items;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_Guests.Count);
            for (int i = 0; i < m_Guests.Count; i++)
            {
                DataOut.PutUInt(m_Guests[i].RoleID);
                DataOut.PutPerfixString(m_Guests[i].Name);
                DataOut.PutByte(m_Guests[i].Sex);
                DataOut.PutByte(0);
                DataOut.PutPerfixString(string.Empty);
                DataOut.PutByte(0);
                DataOut.PutUShort(0);
                DataOut.PutUShort(0);
                DataOut.PutBool(i == 0);
                DataOut.PutByte(0);
                m_Guests[i].PutVip(DataOut);
                DataOut.PutByte(0);
                DataOut.PutUShort((ushort)m_Items[i].Length);
                DataOut.PutBytes(m_Items[i]);
                DataOut.PutUShort(2);
                DataOut.PutUShort(0);
                DataOut.PutBool(false);
            }
            return true;
        }
    }
}
