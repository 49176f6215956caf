/*
 * Encodes a carpool invite as a ushort count, then each role ID as a uint in list order, then the
 * scene ID as a ushort.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Vehicle
{
    /// <summary>
    /// Invites the roles of m_ListRoleID onto the role's vehicle in scene m_nSceneID.
    /// </summary>
    public class GameMsg_C2S_InviteCarpoolVehicle : GameMsgBase
    {
        public List<uint> m_ListRoleID = new List<uint>();
        public ushort m_nSceneID = 0;

        public GameMsg_C2S_InviteCarpoolVehicle()
            : base((int)GameMsgType.MSG_C2S_InviteCarpoolVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count is cast to ushort, so the list must hold at most 65535 IDs for the prefix
            // to match what follows; an empty list writes 0 and no IDs.
            DataOut.PutUShort((ushort)m_ListRoleID.Count);
            for (int i = 0; i < m_ListRoleID.Count; i++)
            {
                DataOut.PutUInt(m_ListRoleID[i]);
            }
            DataOut.PutUShort(m_nSceneID);

            return true;
        }
    }
}
