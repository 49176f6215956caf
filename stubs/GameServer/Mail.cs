// Stand-in of the game server: the mailboxes. A mail is kept in its receiver's box (newest last) until
// deleted; a receiver on line is told its unread count at once, others at their next login.
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class Mail
    {
        public long ID;
        public int SendTime;
        public uint SenderID;
        public string SenderName;
        public string Title;
        public string Content;
        public bool Read;

        /// <summary>
        /// As MailBaseInfo.doDecode reads it, and with the content as MailInfo.doDecode.
        /// </summary>
        public void Encode(NetWriteBuffer DataOut, bool whole)
        {
            DataOut.PutLong(ID);
            DataOut.PutInt(SendTime);
            DataOut.PutUInt(SenderID);
            DataOut.PutPerfixString(SenderName);
            DataOut.PutPerfixString(Title);
            DataOut.PutBool(Read);
            if (whole)
            {
                DataOut.PutPerfixString(Content);
            }
        }
    }

    public partial class Role
    {
        public readonly List<Mail> Mails = new List<Mail>();
    }

    public partial class World
    {
        public const string NoMailReceiver = "Mail_NoReceiver";
        private long m_nNextMailID = 1;

        /// <summary>
        /// Puts the mail in the box of the role of the id (or, with none, of the name); the error key where no
        /// such role is.
        /// </summary>
        public string SendMail(Role sender, uint receiverID, string receiverName, string title, string content, out Role receiver)
        {
            receiver = receiverID != 0 ? FindRole(receiverID) : FindRole(receiverName);
            if (receiver == null)
            {
                return NoMailReceiver;
            }
            lock (m_Lock)
            {
                Mail mail = new Mail();
                mail.ID = m_nNextMailID++;
                mail.SendTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                mail.SenderID = sender.RoleID;
                mail.SenderName = sender.Name;
                mail.Title = title ?? string.Empty;
                mail.Content = content ?? string.Empty;
                receiver.Mails.Add(mail);
            }
            return null;
        }

        public ushort UnreadMails(Role role)
        {
            lock (m_Lock)
            {
                return (ushort)role.Mails.FindAll(mail => !mail.Read).Count;
            }
        }
    }

    public partial class Session
    {
        static partial void AddMailRequests()
        {
            Add(GameMsgType.MSG_C2S_GetMailBox, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetMailBox), (s, m) => s.OnGetMailBox());
            Add(GameMsgType.MSG_C2S_GetMailInfo, () => new GameMsg_C2S_Long(GameMsgType.MSG_C2S_GetMailInfo), (s, m) => s.OnGetMailInfo(((GameMsg_C2S_Long)m).m_nValue));
            Add(GameMsgType.MSG_C2S_DeleteMail, () => new GameMsg_C2S_Long(GameMsgType.MSG_C2S_DeleteMail), (s, m) => s.OnDeleteMail(((GameMsg_C2S_Long)m).m_nValue));
            Add(GameMsgType.MSG_C2S_SendMail, () => new GameMsg_C2S_SendMail(), (s, m) => s.OnSendMail((GameMsg_C2S_SendMail)m));
        }

        /// <summary>
        /// The box's mails as list entries (no first mail whole).
        /// </summary>
        private void OnGetMailBox()
        {
            if (Role == null)
            {
                return;
            }
            NetWriteBuffer body = m_World.Locked(() =>
            {
                NetWriteBuffer w = new NetWriteBuffer();
                w.PutBool(false);
                w.PutUShort((ushort)Role.Mails.Count);
                foreach (Mail mail in Role.Mails)
                {
                    mail.Encode(w, false);
                }
                return w;
            });
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetMailBox, body));
        }

        /// <summary>
        /// The mail whole, now read; then the unread count.
        /// </summary>
        private void OnGetMailInfo(long mailID)
        {
            if (Role == null)
            {
                return;
            }
            NetWriteBuffer body = m_World.Locked(() =>
            {
                Mail mail = Role.Mails.Find(m => m.ID == mailID);
                if (mail == null)
                {
                    return null;
                }
                mail.Read = true;
                NetWriteBuffer w = new NetWriteBuffer();
                mail.Encode(w, true);
                return w;
            });
            if (body != null)
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetMailInfo, body));
            }
            SendUnreadMails();
        }

        private void OnDeleteMail(long mailID)
        {
            if (Role == null)
            {
                return;
            }
            int removed = m_World.Locked(() => Role.Mails.RemoveAll(mail => mail.ID == mailID));
            if (removed > 0)
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_DeleteMailResult, w => w.PutLong(mailID)));
            }
        }

        private void OnSendMail(GameMsg_C2S_SendMail request)
        {
            if (Role == null)
            {
                return;
            }
            Role receiver;
            string error = m_World.SendMail(Role, request.m_nReceiverID, request.m_strReceiverName, request.m_strTitle, request.m_strContent, out receiver);
            Log.Write(m_strPeer + ": " + Role.Name + " mails " + request.m_strReceiverName + ": " + (error ?? "delivered"));
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendMailResult, w => w.PutPerfixString(error ?? string.Empty)));
            Session session = receiver != null ? m_World.FindSession(receiver.RoleID) : null;
            if (session != null)
            {
                session.SendUnreadMails();
            }
        }

        public void SendUnreadMails()
        {
            if (Role != null)
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_UnReadMail, w => w.PutUShort(m_World.UnreadMails(Role))));
            }
        }
    }
}
