// Stand-in of the game server: a role's sign-in board, seven days, one signed per calendar day.
using System;

namespace GameServer
{
    public class SigninBoard
    {
        public const int Days = 7;
        private const byte NeedSign = 0;
        private const byte PartSign = 2;
        private const byte NotYet = 3;

        private int m_nSigned = 0;
        private DateTime m_LastSign = DateTime.MinValue;

        public int Signed
        {
            get { return m_nSigned; }
        }

        /// <summary>
        /// Day n gives 100 times n gold.
        /// </summary>
        public static uint Money(int day)
        {
            return (uint)(100 * day);
        }

        /// <summary>
        /// The day that can be signed today (1-based), or 0 when today's is signed or all are.
        /// </summary>
        public int DayToSign(DateTime now)
        {
            if (m_nSigned >= Days || m_LastSign.Date == now.Date)
            {
                return 0;
            }
            return m_nSigned + 1;
        }

        public GameMsg_S2C_GetCheckInInfoResult Board(DateTime now)
        {
            GameMsg_S2C_GetCheckInInfoResult msg = new GameMsg_S2C_GetCheckInInfoResult();
            int toSign = DayToSign(now);
            for (int day = 1; day <= Days; ++day)
            {
                msg.m_DayStates.Add(day <= m_nSigned ? PartSign : (day == toSign ? NeedSign : NotYet));
            }
            msg.m_nSigned = (uint)m_nSigned;
            msg.m_nCurTime = (uint)(now - new DateTime(1970, 1, 1)).TotalSeconds;
            return msg;
        }

        /// <summary>
        /// Signs the day when it is the one that can be signed today.
        /// </summary>
        public bool Sign(uint dayId, DateTime now)
        {
            if (dayId == 0 || dayId != DayToSign(now))
            {
                return false;
            }
            m_nSigned++;
            m_LastSign = now;
            return true;
        }
    }
}
