// Stand-in of the game server: the handbook. What a role collected, liked or disliked is kept with the role
// (Role.CostumeStates) and counted by the world (World.SetCostumeState).
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// The handbook ids whose state (1 like, 2 dislike, 3 collect) the role set.
        /// </summary>
        public List<uint> CostumesOf(Role role, byte state)
        {
            List<uint> ids = new List<uint>();
            lock (m_Lock)
            {
                foreach (ulong set in role.CostumeStates)
                {
                    if ((byte)(set & 0xff) == state)
                    {
                        ids.Add((uint)(set >> 8));
                    }
                }
            }
            ids.Sort();
            return ids;
        }
    }

    public partial class Session
    {
        static partial void AddHandbookRequests()
        {
            Add(GameMsgType.MSG_C2S_RequestMyCollectHandbook, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestMyCollectHandbook), (s, m) => s.OnRequestMyCollectHandbook());
            Add(GameMsgType.MSG_C2S_RequestCostumePersonalInfo, () => new GameMsg_C2S_UInt(GameMsgType.MSG_C2S_RequestCostumePersonalInfo), (s, m) => s.OnRequestCostumePersonalInfo(((GameMsg_C2S_UInt)m).m_nValue));
        }

        /// <summary>
        /// The clothes the role collected.
        /// </summary>
        private void OnRequestMyCollectHandbook()
        {
            if (Role == null)
            {
                return;
            }
            List<uint> ids = m_World.CostumesOf(Role, 3);
            Reply reply = new Reply(GameMsgType.MSG_S2C_RequestMyCollectHandbook);
            reply.Body.PutUShort((ushort)ids.Count);
            foreach (uint id in ids)
            {
                reply.Body.PutUInt(id);
            }
            Send(reply);
        }

        /// <summary>
        /// Whether the role collected, liked and disliked the cloth.
        /// </summary>
        private void OnRequestCostumePersonalInfo(uint id)
        {
            if (Role == null)
            {
                return;
            }
            Reply reply = new Reply(GameMsgType.MSG_S2C_RequestCostumePersonalInfo);
            reply.Body.PutBool(m_World.CostumesOf(Role, 3).Contains(id));
            reply.Body.PutBool(m_World.CostumesOf(Role, 1).Contains(id));
            reply.Body.PutBool(m_World.CostumesOf(Role, 2).Contains(id));
            Send(reply);
        }
    }
}
