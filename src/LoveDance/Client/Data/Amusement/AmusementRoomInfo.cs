using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;

namespace LoveDance.Client.Data.Amusement
{
    /// <summary>
    /// The amusement room as the server sends it on entering: the room, its guests, the actions and
    /// scene events under way, and how each device may be shared (invite type by device).
    /// </summary>
    public class AmusementRoomInfo
    {
        public uint m_RoomID = 0;
        public byte m_SceneID = 0;
        public byte m_TitelID = 0;
        public string m_RoomName = string.Empty;
        public bool m_HasPwd = false;
        public string m_RoomPwd = string.Empty;
        public bool m_IsHost = false;
        public byte m_RoomCapacity = 0;
        public byte m_RoomType = 0;
        public List<AmusementPlayer> m_PlayerList = new List<AmusementPlayer>();
        public List<AmusementActionParam> m_ActionList = new List<AmusementActionParam>();
        public List<AmusementEventParam> m_EventList = new List<AmusementEventParam>();
        public Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();

        /// <summary>
        /// An action is its type and the server's parameter of that type; an event its number and
        /// parameter; an invite type a device index and its type.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoomID = DataIn.GetUInt();
            m_SceneID = DataIn.GetByte();
            m_TitelID = DataIn.GetByte();
            m_RoomName = DataIn.GetPerfixString();
            m_HasPwd = DataIn.GetBool();
            m_RoomPwd = DataIn.GetPerfixString();
            m_IsHost = DataIn.GetBool();
            m_RoomCapacity = DataIn.GetByte();
            m_RoomType = DataIn.GetByte();

            m_PlayerList.Clear();
            ushort playerCount = DataIn.GetUShort();
            for (int i = 0; i < playerCount; i++)
            {
                AmusementPlayer player = new AmusementPlayer();
                player.doDecode(DataIn);
                m_PlayerList.Add(player);
            }

            m_ActionList.Clear();
            ushort actionCount = DataIn.GetUShort();
            for (int i = 0; i < actionCount; i++)
            {
                byte actionType = DataIn.GetByte();
                AmusementActionParam action = AmusementActionParam.CreateServerParam(actionType);
                if (action != null)
                {
                    action.doDecode(DataIn);
                    m_ActionList.Add(action);
                }
            }

            m_EventList.Clear();
            ushort eventCount = DataIn.GetUShort();
            for (int i = 0; i < eventCount; i++)
            {
                AmusementEventParam eventParam = AmusementEventParam.CreateParam(DataIn.GetByte());
                eventParam.doDecode(DataIn);
                m_EventList.Add(eventParam);
            }

            m_DeviceInviteType.Clear();
            ushort inviteCount = DataIn.GetUShort();
            for (int i = 0; i < inviteCount; i++)
            {
                byte device = DataIn.GetByte();
                m_DeviceInviteType[device] = DataIn.GetByte();
            }
        }
    }
}
