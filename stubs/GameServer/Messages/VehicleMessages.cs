// Stand-in of the game server: the vehicles' requests, decoded as the client's doEncode writes them, and their
// replies, written as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A request of the vehicles, read by its type: the vehicle's item called, the roles invited along, the
    /// answer to an invitation; each names the scene (the client's SceneMove) it is made in.
    /// </summary>
    public class GameMsg_C2S_Vehicle : GameMsgBase
    {
        public uint m_ItemID;
        public bool m_Accept;
        public uint m_InviterID;
        public List<uint> m_Roles = new List<uint>();
        public ushort m_SceneID;

        public GameMsg_C2S_Vehicle(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            switch ((GameMsgType)m_nMsgType)
            {
                case GameMsgType.MSG_C2S_RequestUseVehicle:
                    m_ItemID = DataIn.GetUInt();
                    break;
                case GameMsgType.MSG_C2S_InviteCarpoolVehicle:
                    ushort count = DataIn.GetUShort();
                    for (int i = 0; i < count; ++i)
                    {
                        m_Roles.Add(DataIn.GetUInt());
                    }
                    break;
                case GameMsgType.MSG_C2S_ReplyCarpoolVehicle:
                    m_Accept = DataIn.GetBool();
                    m_InviterID = DataIn.GetUInt();
                    DataIn.GetUInt();
                    break;
            }
            m_SceneID = DataIn.GetUShort();
            return true;
        }
    }

    public static class VehicleMessages
    {
        /// <summary>
        /// The role on the owner's vehicle at its place, or off any (vehicle 0), as GameMsg_S2C_SyncPlayerVehicleState
        /// reads it.
        /// </summary>
        public static Reply Sync(uint roleID, uint ownerID, uint vehicleID, byte place, ushort sceneID)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_SyncPlayerVehicleState);
            reply.Body.PutUInt(roleID);
            reply.Body.PutUInt(ownerID);
            reply.Body.PutUInt(vehicleID);
            reply.Body.PutByte(place);
            reply.Body.PutUShort(sceneID);
            return reply;
        }

        public static Reply Invite(Role inviter, uint vehicleID, ushort sceneID)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle);
            reply.Body.PutUInt(vehicleID);
            reply.Body.PutUInt(inviter.RoleID);
            reply.Body.PutPerfixString(inviter.Name);
            reply.Body.PutUShort(sceneID);
            return reply;
        }
    }
}
