// Stand-in of the game server: chat lines passed on by channel. Horns use up a horn item; the words of
// res/Data/ChatDeny.txt are masked; a role that black-listed the sender gets none of its lines.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class World
    {
        public const uint SmallHorn = 32001;
        public const uint BigHorn = 32002;

        private static readonly List<string> s_DenyWords = DenyWords();

        private static List<string> DenyWords()
        {
            List<string> words = new List<string>();
            foreach (string[] row in Tables.Rows("ChatDeny.txt"))
            {
                if (row[0].Length > 0)
                {
                    words.Add(row[0]);
                }
            }
            return words;
        }

        /// <summary>
        /// Each denied word (any case) masked with '*'.
        /// </summary>
        public static string MaskDenied(string text)
        {
            foreach (string word in s_DenyWords)
            {
                int at;
                while ((at = text.IndexOf(word, System.StringComparison.OrdinalIgnoreCase)) >= 0)
                {
                    text = text.Substring(0, at) + new string('*', word.Length) + text.Substring(at + word.Length);
                }
            }
            return text;
        }

        /// <summary>
        /// The item a horn line uses: the small horn on the global channel; on the world channel the big
        /// horn kind's item of res/Data/ChatHorn.txt, else the big horn.
        /// </summary>
        public static uint HornItem(ChatChannel channel, int hornType)
        {
            if (channel == ChatChannel.Global)
            {
                return SmallHorn;
            }
            foreach (string[] row in Tables.Rows("ChatHorn.txt"))
            {
                if (int.Parse(row[0]) == hornType)
                {
                    return uint.Parse(row[1]);
                }
            }
            return BigHorn;
        }

        /// <summary>
        /// Uses one of the role's items of that type: the slot as it is now (an empty slot where it was
        /// the last), or null where the role has none.
        /// </summary>
        public RoleItem UseItem(Role role, uint type)
        {
            lock (m_Lock)
            {
                RoleItem item = role.Items.Find(i => i.Type == type && i.Count > 0);
                if (item == null)
                {
                    return null;
                }
                item.Count--;
                if (item.Count == 0)
                {
                    role.Items.Remove(item);
                    return new RoleItem { Column = item.Column, Index = item.Index };
                }
                return item;
            }
        }
    }

    public partial class Session
    {
        /// <summary>
        /// The current, horn and global channels reach every role in the world, a whisper its receiver
        /// (and the sender's copy), a dance group line the sender.
        /// </summary>
        private void OnChat(GameMsg_C2S_Chat request)
        {
            Role role = Role;
            if (role == null || string.IsNullOrEmpty(request.m_strText))
            {
                return;
            }
            ChatChannel channel = (ChatChannel)request.m_nChannel;
            GameMsg_S2C_Chat line = new GameMsg_S2C_Chat();
            line.m_nChannel = request.m_nChannel;
            line.m_Sender = role;
            line.m_strText = World.MaskDenied(request.m_strText);
            line.m_bIsVoice = request.m_bIsVoice;
            List<Session> receivers = new List<Session>();
            if (channel == ChatChannel.World || channel == ChatChannel.Global)
            {
                RoleItem horn = m_World.UseItem(role, World.HornItem(channel, request.m_nHornType));
                if (horn == null)
                {
                    Log.Write(m_strPeer + ": " + role.Name + " has no horn for " + channel);
                    return;
                }
                GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
                refresh.m_Items.Add(horn);
                Send(refresh);
                receivers.AddRange(m_World.OnlineSessions());
            }
            else if (channel == ChatChannel.Current)
            {
                receivers.AddRange(m_World.OnlineSessions());
            }
            else if (channel == ChatChannel.Private)
            {
                Role receiver = m_World.FindRole(request.m_nRecvRoleID);
                Session session = m_World.FindSession(request.m_nRecvRoleID);
                if (receiver == null || session == null)
                {
                    return;
                }
                line.m_Receiver = receiver;
                m_World.AddChatMates(role, receiver);
                if (!m_World.Blocks(receiver, role))
                {
                    receivers.Add(session);
                }
                GameMsg_S2C_Chat copy = new GameMsg_S2C_Chat(GameMsgType.MSG_S2C_Whisper);
                copy.m_Sender = role;
                copy.m_Receiver = receiver;
                copy.m_strText = line.m_strText;
                copy.m_bIsVoice = line.m_bIsVoice;
                Send(copy);
            }
            else if (channel == ChatChannel.DanceGroup)
            {
                receivers.Add(this);
            }
            foreach (Session session in receivers)
            {
                if (session.Role != null && !m_World.Blocks(session.Role, role))
                {
                    session.Send(line);
                }
            }
            Log.Write(m_strPeer + ": " + role.Name + " says on " + channel + ": " + line.m_strText);
        }
    }
}
