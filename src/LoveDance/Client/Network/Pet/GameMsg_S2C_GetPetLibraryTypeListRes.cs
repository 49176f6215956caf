/*
 * Decodes the library pet type IDs of one role.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The pet type IDs of the library of the role m_nRoleID.
    /// </summary>
    public class GameMsg_S2C_GetPetLibraryTypeListRes : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public List<ushort> m_listPetType = new List<ushort>();

        public GameMsg_S2C_GetPetLibraryTypeListRes()
            : base((int)GameMsgType.MSG_S2C_Pet_GetPetLibraryTypeListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Layout: uint role ID, ushort count, then two bytes per type ID; a count of 4 means
            // eight bytes after the count.
            m_nRoleID = DataIn.GetUInt();
            // Entries are appended to whatever the list already holds.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listPetType.Add(DataIn.GetUShort());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetPetLibraryTypeListRes();
        }
    }
}
