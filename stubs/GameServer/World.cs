// Stand-in of the game server: what it keeps in memory (accounts and their roles).
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Ranking;

namespace GameServer
{
    /// <summary>
    /// A role's state; each area adds what it keeps in its own file.
    /// </summary>
    public partial class Role
    {
        public uint RoleID;
        public string Name;
        public byte Sex;
        public ushort Level = 1;
        public uint Exp;
        /// <summary>
        /// Gold (Money_Type.GoldCoin).
        /// </summary>
        public uint Money;
        /// <summary>
        /// Points (Money_Type.MB), and all the points it ever got.
        /// </summary>
        public uint Pt;
        public uint PtTotal;
        /// <summary>
        /// Bound points (Money_Type.MBbind).
        /// </summary>
        public uint PtBind;
        public readonly List<ushort> BgmMusicIDs = new List<ushort>();
        public readonly List<RoleItem> Items = new List<RoleItem>();
        /// <summary>
        /// Game setting (GameSettingType) to state, 1 on.
        /// </summary>
        public readonly Dictionary<byte, byte> Options = new Dictionary<byte, byte>();
        public readonly SigninBoard Signin = new SigninBoard();
        public readonly FestivalBoard Festival = new FestivalBoard();
    }

    /// <summary>
    /// An item in a slot of a role's column (the client's Item_Column), with its cloth effect.
    /// </summary>
    public class RoleItem
    {
        public ushort Column;
        public ushort Index;
        public uint Type;
        public ushort Count;
        public uint EffectId;
        public bool IsEquip;

        /// <summary>
        /// As the client's CItemBase.Decode reads it: an equipment (not an empty slot) adds its effect.
        /// </summary>
        public void Encode(LoveDance.Client.Network.NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(Column);
            DataOut.PutUShort(Index);
            DataOut.PutUInt(Type);
            DataOut.PutUShort(Count);
            DataOut.PutInt(0);
            if (IsEquip && Type != 0)
            {
                DataOut.PutUInt(EffectId);
            }
        }
    }

    public class Account
    {
        public string Name;
        public string PasswordHash;
        public Role Role;
    }

    /// <summary>
    /// Accounts by name and roles by name; every method takes the one lock, since each connection
    /// runs on its own thread. The error results are the tips keys the client shows. Each area adds
    /// what it keeps in its own file, under the same lock.
    /// </summary>
    public partial class World
    {
        /// <summary>
        /// Handbook costume id to its like, dislike and collect counts (all players).
        /// </summary>
        private readonly Dictionary<uint, int[]> m_HandbookCounts = new Dictionary<uint, int[]>();

        public const string AccountExists = "Login_AccountExists";
        public const string AccountNotExist = "Login_AccountNotExist";
        public const string WrongPassword = "Login_WrongPwd";
        public const string EmptyAccount = "Login_MainEmptyAcc";
        public const string NotLoggedIn = "Login_NotLoggedIn";
        public const string EmptyRoleName = "CreateRole_EmptyNick";
        public const string RoleNameExists = "CreateRole_NameExists";
        public const string HasRole = "CreateRole_HasRole";

        /// <summary>
        /// The id of this server, the second part of the payment string the client splits.
        /// </summary>
        public const string ServerID = "1";

        /// <summary>
        /// The special mall's sales (read only).
        /// </summary>
        public readonly SpecialMall SpecialMall = new SpecialMall();

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, Role> m_Roles = new Dictionary<string, Role>();
        private readonly Dictionary<uint, Session> m_Online = new Dictionary<uint, Session>();
        private uint m_nNextRoleID = 1;

        /// <summary>
        /// Runs a change of a role's own state (or a look at it) under the one lock.
        /// </summary>
        public T Locked<T>(System.Func<T> work)
        {
            lock (m_Lock)
            {
                return work();
            }
        }

        /// <summary>
        /// The session's role is in the world.
        /// </summary>
        public void SetOnline(Session session)
        {
            lock (m_Lock)
            {
                m_Online[session.Role.RoleID] = session;
            }
        }

        public void SetOffline(Session session)
        {
            bool left = false;
            lock (m_Lock)
            {
                LeaveRoom(session);
                Session online;
                if (session.Role != null && m_Online.TryGetValue(session.Role.RoleID, out online) && online == session)
                {
                    m_Online.Remove(session.Role.RoleID);
                    left = true;
                }
            }
            // the other rooms' leaves lock the room before the world, as their own requests do: outside this lock
            if (left)
            {
                session.LeaveRooms(session.Role);
            }
        }

        /// <summary>
        /// The connection of the role in the world, or null when it is off line.
        /// </summary>
        public Session FindSession(uint roleID)
        {
            lock (m_Lock)
            {
                Session session;
                m_Online.TryGetValue(roleID, out session);
                return session;
            }
        }

        public List<Session> OnlineSessions()
        {
            lock (m_Lock)
            {
                return new List<Session>(m_Online.Values);
            }
        }

        public Role FindRole(string name)
        {
            lock (m_Lock)
            {
                Role role;
                m_Roles.TryGetValue(name ?? string.Empty, out role);
                return role;
            }
        }

        public Role FindRole(uint roleID)
        {
            lock (m_Lock)
            {
                foreach (Role role in m_Roles.Values)
                {
                    if (role.RoleID == roleID)
                    {
                        return role;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Adds amount of the money (a negative amount takes it); false, and nothing changed, where the role
        /// has less than it takes.
        /// </summary>
        public bool ChangeMoney(Role role, Money_Type type, int amount)
        {
            lock (m_Lock)
            {
                uint have = type == Money_Type.GoldCoin ? role.Money : (type == Money_Type.MB ? role.Pt : role.PtBind);
                if (amount < 0 && have < (uint)-amount)
                {
                    return false;
                }
                have = (uint)(have + amount);
                if (type == Money_Type.GoldCoin)
                {
                    role.Money = have;
                    role.Activity.Spent += amount < 0 ? -amount : 0;
                }
                else if (type == Money_Type.MB)
                {
                    role.Pt = have;
                    if (amount > 0)
                    {
                        role.PtTotal += (uint)amount;
                    }
                }
                else
                {
                    role.PtBind = have;
                }
                return true;
            }
        }

        /// <summary>
        /// Adds experience; each level's experience of res/Data/RoleLevel.txt reached raises the level by one.
        /// True when the level rose.
        /// </summary>
        public bool AddExp(Role role, uint exp)
        {
            lock (m_Lock)
            {
                bool up = false;
                role.Exp += exp;
                uint need;
                while (s_LevelExp.TryGetValue(role.Level, out need) && need > 0 && role.Exp >= need)
                {
                    role.Exp -= need;
                    role.Level++;
                    up = true;
                }
                return up;
            }
        }

        private static readonly Dictionary<ushort, uint> s_LevelExp = LevelExp();

        private static Dictionary<ushort, uint> LevelExp()
        {
            Dictionary<ushort, uint> levels = new Dictionary<ushort, uint>();
            foreach (string[] row in Tables.Rows("RoleLevel.txt"))
            {
                levels[ushort.Parse(row[0])] = uint.Parse(row[1]);
            }
            return levels;
        }

        /// <summary>
        /// Null on success, with the new account; else the error key.
        /// </summary>
        public string CreateAccount(string name, string passwordHash, out Account account)
        {
            account = null;
            if (string.IsNullOrEmpty(name))
            {
                return EmptyAccount;
            }
            lock (m_Lock)
            {
                if (m_Accounts.ContainsKey(name))
                {
                    return AccountExists;
                }
                account = new Account();
                account.Name = name;
                account.PasswordHash = passwordHash;
                m_Accounts.Add(name, account);
                return null;
            }
        }

        public string Login(string name, string passwordHash, out Account account)
        {
            account = null;
            if (string.IsNullOrEmpty(name))
            {
                return EmptyAccount;
            }
            lock (m_Lock)
            {
                Account found;
                if (!m_Accounts.TryGetValue(name, out found))
                {
                    return AccountNotExist;
                }
                if (found.PasswordHash != passwordHash)
                {
                    return WrongPassword;
                }
                account = found;
                return null;
            }
        }

        public string CreateRole(Account account, string name, byte sex, out Role role)
        {
            role = null;
            if (account == null)
            {
                return NotLoggedIn;
            }
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                return EmptyRoleName;
            }
            lock (m_Lock)
            {
                if (account.Role != null)
                {
                    return HasRole;
                }
                if (m_Roles.ContainsKey(name))
                {
                    return RoleNameExists;
                }
                role = new Role();
                role.RoleID = m_nNextRoleID++;
                role.Name = name;
                role.Sex = sex;
                // The default clothes of ItemData.txt (hair, top, trousers, shoes), shown where nothing is
                // worn; in the bag a Starlight top, a Starlight seal and two big horns.
                uint[] cloths = sex == 1 ? new uint[] { 10001, 10201, 10401, 10601 } : new uint[] { 20001, 20201, 20401, 20601 };
                ushort[] slots = { 0, 2, 4, 6 };
                for (int i = 0; i < cloths.Length; ++i)
                {
                    role.Items.Add(new RoleItem { Column = (ushort)Item_Column.ItemPlayerColumn_DefaultCloth, Index = slots[i], Type = cloths[i], Count = 1, IsEquip = true });
                }
                role.Items.Add(new RoleItem { Column = (ushort)Item_Column.ItemBagColumn_ClothCapsule, Index = 0, Type = sex == 1 ? 10202u : 20202u, Count = 1, IsEquip = true, EffectId = 101 });
                role.Items.Add(new RoleItem { Column = (ushort)Item_Column.ItemBagColumn_Expandable, Index = 0, Type = 40101, Count = 1 });
                role.Items.Add(new RoleItem { Column = (ushort)Item_Column.ItemBagColumn_Expandable, Index = 1, Type = BigHorn, Count = 2 });
                m_Roles.Add(name, role);
                account.Role = role;
                return null;
            }
        }

        /// <summary>
        /// The entries of a leaderboard's tab, best first, each with its value: the days they signed in this week
        /// (from Monday), last week, or ever (Active); ties by age (the first role's id). The single-role board
        /// (type 1) ranks roles, the couples' board (type 4) couples by the days of both; the stand-in keeps
        /// nothing for the others.
        /// </summary>
        public List<KeyValuePair<Role[], uint>> RankRoles(byte typeId, ERankingDetailType tab, System.DateTime now)
        {
            List<KeyValuePair<Role[], uint>> ranked = new List<KeyValuePair<Role[], uint>>();
            System.DateTime monday = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            System.Func<Role, int> days = role => tab == ERankingDetailType.CurrentWeek ? role.Signin.SignedBetween(monday, monday.AddDays(7))
                : (tab == ERankingDetailType.LastWeek ? role.Signin.SignedBetween(monday.AddDays(-7), monday) : role.Signin.Signed);
            lock (m_Lock)
            {
                foreach (Role role in m_Roles.Values)
                {
                    if (typeId == 1)
                    {
                        ranked.Add(new KeyValuePair<Role[], uint>(new Role[] { role }, (uint)days(role)));
                    }
                    else if (typeId == 4 && role.Couple != null && role.Couple.First == role)
                    {
                        ranked.Add(new KeyValuePair<Role[], uint>(new Role[] { role, role.Couple.Second }, (uint)(days(role) + days(role.Couple.Second))));
                    }
                }
            }
            ranked.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : a.Key[0].RoleID.CompareTo(b.Key[0].RoleID));
            return ranked;
        }

        /// <summary>
        /// A role sets (or takes back) its like (1), dislike (2) or collect (3) of a costume; each role
        /// counts once. False for another kind.
        /// </summary>
        public bool SetCostumeState(Role role, uint handbookId, byte type, bool state)
        {
            if (role == null || type < 1 || type > 3)
            {
                return false;
            }
            lock (m_Lock)
            {
                if (state ? !role.CostumeStates.Add(((ulong)handbookId << 8) | type) : !role.CostumeStates.Remove(((ulong)handbookId << 8) | type))
                {
                    return true;
                }
                int[] counts;
                if (!m_HandbookCounts.TryGetValue(handbookId, out counts))
                {
                    counts = new int[4];
                    counts[0] = (int)handbookId;
                    m_HandbookCounts.Add(handbookId, counts);
                }
                counts[type] += state ? 1 : -1;
                return true;
            }
        }

        public List<int[]> GetHandbookCounts()
        {
            lock (m_Lock)
            {
                List<int[]> list = new List<int[]>();
                foreach (int[] counts in m_HandbookCounts.Values)
                {
                    list.Add((int[])counts.Clone());
                }
                return list;
            }
        }
    
        /// <summary>
        /// Row n is cloth slot n: the bag slot (column, index) of the cloth to wear there, the worn
        /// column with the slot to take it off, or -1 to keep it. A cloth put on swaps places with the
        /// one worn; one taken off goes to the first free bag slot. Returns the slots changed.
        /// </summary>
        public List<RoleItem> ChangeEquip(Role role, short[,] rows)
        {
            List<RoleItem> changed = new List<RoleItem>();
            lock (m_Lock)
            {
                ushort worn = (ushort)Item_Column.ItemPlayerColumn_ClothCapsule;
                ushort bag = (ushort)Item_Column.ItemBagColumn_ClothCapsule;
                for (int slot = 0; slot < rows.GetLength(0); ++slot)
                {
                    if (rows[slot, 0] < 0)
                    {
                        continue;
                    }
                    RoleItem wearing = role.Items.Find(item => item.Column == worn && item.Index == slot);
                    if (rows[slot, 0] == worn && rows[slot, 1] == slot)
                    {
                        if (wearing != null)
                        {
                            ushort free = 0;
                            while (role.Items.Exists(item => item.Column == bag && item.Index == free))
                            {
                                ++free;
                            }
                            changed.Add(new RoleItem { Column = worn, Index = (ushort)slot });
                            wearing.Column = bag;
                            wearing.Index = free;
                            changed.Add(wearing);
                        }
                        continue;
                    }
                    RoleItem cloth = role.Items.Find(item => item.Column == (ushort)rows[slot, 0] && item.Index == (ushort)rows[slot, 1]);
                    if (cloth == null || !cloth.IsEquip)
                    {
                        continue;
                    }
                    if (wearing != null)
                    {
                        wearing.Column = cloth.Column;
                        wearing.Index = cloth.Index;
                        changed.Add(wearing);
                    }
                    else
                    {
                        changed.Add(new RoleItem { Column = cloth.Column, Index = cloth.Index });
                    }
                    cloth.Column = worn;
                    cloth.Index = (ushort)slot;
                    changed.Add(cloth);
                }
            }
            return changed;
        }
}
}
