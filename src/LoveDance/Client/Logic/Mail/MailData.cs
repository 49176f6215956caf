/*
 * Static mailbox cache built from two id-keyed dictionaries: baseMails holds summary entries and
 * mails holds fully fetched ones. Init rebuilds both from a mailbox sync, while AddMail and
 * RemoveMail keep them in step for single ids. AddMail passes the MailInfo into AddBaseMail as
 * well, so a full mail also serves as its own base entry. The unread count is kept apart and
 * broadcast when updated.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Mail;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using System;

namespace LoveDance.Client.Logic.Mail
{
    public class MailData
    {
        private static Dictionary<long, MailInfo> mails = new Dictionary<long, MailInfo>(); // id -> mail info
        private static Dictionary<long, MailBaseInfo> baseMails = new Dictionary<long, MailBaseInfo>(); // id -> base mail info

        private static ushort m_nNewMailCount = 0;

        public static void Init(XQHashtable baseMailMap)
        {
            Init(null, baseMailMap);
        }

        /// <summary>
        /// Clears both dictionaries first, so each sync replaces the cache. The optional first mail
        /// goes only into mails and shows in baseMails only if the map lists it; Add throws
        /// ArgumentException on a repeated id.
        /// </summary>
        public static void Init(MailInfo first, XQHashtable baseMailMap)
        {
            ClearMailCache();

            if (first != null)
            {
                mails.Add(first.m_nMailID, first);
            }

            foreach (MailBaseInfo info in baseMailMap.Values)
            {
                baseMails.Add(info.m_nMailID, info);
            }
        }

        public static MailBaseInfo GetBaseMail(long mailId)
        {
            if (baseMails.ContainsKey(mailId))
            {
                return baseMails[mailId];
            }
            return null;
        }

        public static MailInfo GetMail(long mailId)
        {
            if (mails.ContainsKey(mailId))
            {
                return mails[mailId];
            }
            return null;
        }

        /// <summary>
        /// The indexer overwrites an existing id instead of throwing; a null info is ignored.
        /// </summary>
        public static void AddBaseMail(long id, MailBaseInfo baseInfo)
        {
            if (baseInfo != null)
            {
                baseMails[id] = baseInfo;
            }
        }

        public static void AddMail(long id, MailInfo mail)
        {
            AddBaseMail(id, mail);
            if (mail != null)
            {
                mails[id] = mail;
            }
        }

        public static void RemoveBaseMail(long id)
        {
            baseMails.Remove(id);
        }

        /// <summary>
        /// Dictionary.Remove does nothing for a missing id, so removing an unknown mail changes
        /// neither dictionary.
        /// </summary>
        public static void RemoveMail(long id)
        {
            RemoveBaseMail(id);
            mails.Remove(id);
        }

        /// <summary>
        /// Hands out the live dictionary, so callers' changes alter the cache; GetMails does the
        /// same.
        /// </summary>
        public static Dictionary<long, MailBaseInfo> GetBaseMails()
        {
            return baseMails;
        }

        public static Dictionary<long, MailInfo> GetMails()
        {
            return mails;
        }

        public static List<MailBaseInfo> GetBaseMailsSorted()
        {
            // Newest first through CompareBySendTime's descending order, e.g. send times 100, 300,
            // 200 come out as 300, 200, 100; this local list hides the mails field.
            List<MailBaseInfo> mails = new List<MailBaseInfo>();
            foreach (MailBaseInfo info in baseMails.Values)
            {
                mails.Add(info);
            }
            mails.Sort(CompareBySendTime);
            return mails;
        }
        private static int CompareBySendTime(MailBaseInfo left, MailBaseInfo right)
        {
            if (left.m_nSendTime > right.m_nSendTime)
            {
                return -1;
            }
            else if (left.m_nSendTime < right.m_nSendTime)
            {
                return 1;
            }

            return 0;
        }

        public static int CalMatureTime(int mTime)
        {
            DateTime getTime = CommonFunc.GetDateTimeByInt32From1970(mTime);
            DateTime curTime = DateTime.Now;

            TimeSpan useSpan = curTime - getTime;

            // Subtracts whole elapsed days, converted by CommonFunc.GetDateTimeByInt32From1970 and
            // compared with local DateTime.Now, from 15 and clamps at 0; e.g. 3 days 20 hours
            // gives 12, and 20 days gives 0.
            int matureTime = 15 - useSpan.Days;
            //以防万一
            if (matureTime < 0)
            {
                matureTime = 0;
            }
            return matureTime;
        }

        /// <summary>
        /// Leaves m_nNewMailCount as it is; only UpdateNewMailCount sets it.
        /// </summary>
        public static void ClearMailCache()
        {
            mails.Clear();
            baseMails.Clear();
        }

        public static void UpdateNewMailCount(ushort mailCount)
        {
            // The count is stored before the broadcast, so HasUnReadMail already reflects it
            // inside listeners.
            m_nNewMailCount = mailCount;
            Messenger.Broadcast("UpdateNewMailCount", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        public static bool HasUnReadMail()
        {
            return m_nNewMailCount > 0 ? true : false;
        }
    }
}
