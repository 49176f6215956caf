// Stand-in of the game server: logins of a platform's users (the client's ThirdLoginControl). The platform
// has signed the user in; its first login makes the account, which then goes on as an own account does.
namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// Null on success, with the account of the platform's user (made at its first login); else the
        /// error key: no user id, or no session of the platform.
        /// </summary>
        public string PlatformLogin(int platformID, string userID, string session, out Account account)
        {
            account = null;
            if (string.IsNullOrEmpty(userID) || string.IsNullOrEmpty(session))
            {
                return EmptyAccount;
            }
            string name = platformID + "/" + userID;
            lock (m_Lock)
            {
                if (!m_Accounts.TryGetValue(name, out account))
                {
                    account = new Account();
                    account.Name = name;
                    m_Accounts.Add(name, account);
                }
                return null;
            }
        }
    }
}
