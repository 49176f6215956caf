/*
 * Registers four mail server messages and forwards each to MailData. The mailbox reply
 * reinitialises the cache from its first mail and mail map, and a mail-info reply adds one fully
 * fetched mail. A delete result removes the id from both caches, and an unread-count message
 * updates the stored count.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mail;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Mail
{
    public class MailLogic : BaseLogic
    {
        public MailLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            // GetMailBox
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMailBox, OnGetMailBox);

            // GetMailInfo
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMailInfo, OnGetMailInfo);

            // Updata new mail count
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnReadMail, OnUpdateMailCount);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DeleteMailResult, OnDeleteMail);
        }

        public static MailLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MailLogic(netObserver);
        }

        private void OnGetMailBox(GameMsgBase msg)
        {
            GameMsg_S2C_GetMailBox castMsg = (GameMsg_S2C_GetMailBox)msg;
            MailInfo first = castMsg.aFirstMail;
            XQHashtable baseMap = castMsg.aMailMap;
            MailData.Init(first, baseMap);
        }

        private void OnGetMailInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetMailInfo castMsg = (GameMsg_S2C_GetMailInfo)msg;
            // A missing mail or an id of 0 or below is ignored, so no entry is stored under a
            // non-positive id.
            if (castMsg.aMailInfo != null && castMsg.aMailInfo.m_nMailID > 0)
            {
                MailData.AddMail(castMsg.aMailInfo.m_nMailID, castMsg.aMailInfo);
            }
        }

        private void OnDeleteMail(GameMsgBase msg)
        {
            // The id leaves both the base and the full-mail dictionary; an unknown id changes
            // nothing.
            MailData.RemoveMail(((GameMsg_S2C_DeleteMailResult)msg).m_nMailID);
        }

        private void OnUpdateMailCount(GameMsgBase msg)
        {
            GameMsg_S2C_UnReadMail castMsg = msg as GameMsg_S2C_UnReadMail;
            MailData.UpdateNewMailCount(castMsg.m_nMailCount);
        }

    }
}
