// Stand-in of the game server: what it keeps in memory (accounts and their roles).
using System.Collections.Generic;

namespace GameServer
{
    public class Role
    {
        public uint RoleID;
        public string Name;
        public byte Sex;
        public readonly List<ushort> BgmMusicIDs = new List<ushort>();
        public readonly SigninBoard Signin = new SigninBoard();
    }

    public class Account
    {
        public string Name;
        public string PasswordHash;
        public Role Role;
    }

    /// <summary>
    /// Accounts by name and roles by name; every method takes the one lock, since each connection
    /// runs on its own thread. The error results are the tips keys the client shows.
    /// </summary>
    public class World
    {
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

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, Role> m_Roles = new Dictionary<string, Role>();
        private uint m_nNextRoleID = 1;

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
                m_Roles.Add(name, role);
                account.Role = role;
                return null;
            }
        }
    }
}
