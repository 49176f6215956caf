// Stand-in of the game server: the medals of res/Data/Medal.txt, those a role owns (which activities give
// and levels complete) and the one it wears in each kind.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// The medals the role owns, by id.
        /// </summary>
        public readonly List<int> Medals = new List<int>();
        /// <summary>
        /// The medal worn in each kind (MedalKindEnum).
        /// </summary>
        public readonly SortedDictionary<int, int> WornMedals = new SortedDictionary<int, int>();
    }

    /// <summary>
    /// A row of res/Data/Medal.txt.
    /// </summary>
    public class Medal
    {
        public int Id;
        public int Kind;
        public string Name;
        public string Icon;
        public string Description;
        /// <summary>
        /// The level that completes it; 0 for a medal only an activity gives.
        /// </summary>
        public int Level;

        public static List<Medal> All()
        {
            List<Medal> medals = new List<Medal>();
            foreach (string[] row in Tables.Rows("Medal.txt"))
            {
                Medal medal = new Medal();
                medal.Id = int.Parse(row[0]);
                medal.Kind = int.Parse(row[1]);
                medal.Name = row[2];
                medal.Icon = row[3];
                medal.Description = row[4];
                medal.Level = row.Length > 5 && row[5].Length > 0 ? int.Parse(row[5]) : 0;
                medals.Add(medal);
            }
            return medals;
        }

        public static Medal Find(int id)
        {
            return All().Find(medal => medal.Id == id);
        }

        /// <summary>
        /// The medals whose level the role has reached and which it hasn't taken yet.
        /// </summary>
        public static List<int> Completed(Role role)
        {
            List<int> ids = new List<int>();
            foreach (Medal medal in All())
            {
                if (medal.Level > 0 && role.Level >= medal.Level && !role.Medals.Contains(medal.Id))
                {
                    ids.Add(medal.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// The medals the role wears, as MedalShowInfo reads them: kind, id, icon.
        /// </summary>
        public static void PutWorn(NetWriteBuffer DataOut, Role role)
        {
            DataOut.PutUShort((ushort)role.WornMedals.Count);
            foreach (KeyValuePair<int, int> worn in role.WornMedals)
            {
                Medal medal = Find(worn.Value);
                DataOut.PutInt(worn.Key);
                DataOut.PutInt(worn.Value);
                DataOut.PutPerfixString(medal != null ? medal.Icon : string.Empty);
            }
        }
    }

    public partial class Session
    {
        static partial void AddMedalRequests()
        {
            Add(GameMsgType.MSG_C2S_GetMedalInfo, () => new GameMsg_C2S_MedalIds(GameMsgType.MSG_C2S_GetMedalInfo), (s, m) => s.SendMedalInfo(((GameMsg_C2S_MedalIds)m).m_Ids));
            Add(GameMsgType.MSG_C2S_Medal_Exchange, () => new GameMsg_C2S_MedalIds(GameMsgType.MSG_C2S_Medal_Exchange), (s, m) => s.OnWearMedal(((GameMsg_C2S_MedalIds)m).m_Ids[0]));
            Add(GameMsgType.MSG_C2S_Medal_GetConditionReward, () => new GameMsg_C2S_MedalIds(GameMsgType.MSG_C2S_Medal_GetConditionReward), (s, m) => s.OnTakeMedal(((GameMsg_C2S_MedalIds)m).m_Ids[0]));
        }

        /// <summary>
        /// The role comes to own the medal (once), and the client is told.
        /// </summary>
        private void AddMedal(int medalId)
        {
            Role role = Role;
            lock (m_World.Lock)
            {
                if (role != null && !role.Medals.Contains(medalId))
                {
                    role.Medals.Add(medalId);
                }
            }
            SendMedalInfo(new List<int> { medalId });
        }

        /// <summary>
        /// What the client keeps of the medals at world entry: all medals (the library), the worn ones, those
        /// completed and still to take, and the owned ones it shows.
        /// </summary>
        private void SendMedals()
        {
            Role role = Role;
            NetWriteBuffer library = new NetWriteBuffer();
            List<Medal> medals = Medal.All();
            library.PutUShort((ushort)medals.Count);
            foreach (Medal medal in medals)
            {
                library.PutInt(medal.Id);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_MedalHandBook, library));
            lock (m_World.Lock)
            {
                SendWornMedals(role);
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetCompleteMedal, Ids(Medal.Completed(role))));
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_Medal_Init, Ids(role.Medals)));
            }
        }

        private void SendWornMedals(Role role)
        {
            NetWriteBuffer worn = new NetWriteBuffer();
            Medal.PutWorn(worn, role);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_Medal_ActivityInfo, worn));
        }

        private static NetWriteBuffer Ids(List<int> ids)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort((ushort)ids.Count);
            foreach (int id in ids)
            {
                body.PutInt(id);
            }
            return body;
        }

        /// <summary>
        /// The medals asked for as MedalInfo reads them, each with whether this role owns it; unknown ids
        /// are left out.
        /// </summary>
        private void SendMedalInfo(List<int> ids)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            List<Medal> found = new List<Medal>();
            foreach (int id in ids)
            {
                Medal medal = Medal.Find(id);
                if (medal != null)
                {
                    found.Add(medal);
                }
            }
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort((ushort)found.Count);
            lock (m_World.Lock)
            {
                foreach (Medal medal in found)
                {
                    body.PutInt(medal.Id);
                    body.PutInt(medal.Kind);
                    body.PutPerfixString(medal.Name);
                    body.PutPerfixString(medal.Icon);
                    body.PutPerfixString(medal.Description);
                    body.PutBool(role.Medals.Contains(medal.Id));
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GET_MEDALINFO, body));
        }

        /// <summary>
        /// An owned medal is worn in its kind, in place of the one worn there (error code 1); else 0.
        /// </summary>
        private void OnWearMedal(int medalId)
        {
            Role role = Role;
            Medal medal = Medal.Find(medalId);
            if (role == null)
            {
                return;
            }
            lock (m_World.Lock)
            {
                bool owned = medal != null && role.Medals.Contains(medalId);
                if (owned)
                {
                    role.WornMedals[medal.Kind] = medalId;
                }
                Send(MedalResult(GameMsgType.MSG_S2C_Medal_Exchange, owned, medal, medalId));
                SendWornMedals(role);
            }
        }

        /// <summary>
        /// A completed medal is owned and worn (error code 1); one not completed, or taken, is refused (0).
        /// </summary>
        private void OnTakeMedal(int medalId)
        {
            Role role = Role;
            Medal medal = Medal.Find(medalId);
            if (role == null)
            {
                return;
            }
            bool completed;
            lock (m_World.Lock)
            {
                completed = Medal.Completed(role).Contains(medalId);
                if (completed)
                {
                    role.Medals.Add(medalId);
                    role.WornMedals[medal.Kind] = medalId;
                }
                Send(MedalResult(GameMsgType.MSG_S2C_Medal_GetConditionReward, completed, medal, medalId));
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetCompleteMedal, Ids(Medal.Completed(role))));
                SendWornMedals(role);
            }
            if (completed)
            {
                SendMedalInfo(new List<int> { medalId });
            }
        }

        private static GameMsg_S2C_Body MedalResult(GameMsgType type, bool done, Medal medal, int medalId)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte((byte)(done ? 1 : 0));
            body.PutInt(medal != null ? medal.Kind : 0);
            body.PutInt(medalId);
            return new GameMsg_S2C_Body(type, body);
        }
    }
}
