// Stand-in of the game server: another role's card, asked for by its id.
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Session
    {
        static partial void AddCardRequests()
        {
            AddRoleRequest(GameMsgType.MSG_C2S_AskPlayerInfo, (s, m) => s.OnAskPlayerInfo(m));
        }

        private void OnAskPlayerInfo(Role other)
        {
            if (other == null)
            {
                Log.Write(m_strPeer + ": no role to show a card of");
                return;
            }
            GameMsg_S2C_OtherPlayerInfo reply = new GameMsg_S2C_OtherPlayerInfo();
            reply.m_Role = other;
            reply.m_Items = Items(other);
            reply.m_Genes = m_World.Locked(() => Genes(other));
            lock (m_World.GroupLock)
            {
                reply.m_Group = m_World.FindGroup(other.GroupID);
            }
            Send(reply);
        }
    }
}
