// Stand-in of the game server: a role's sign-in board, one day signed per calendar day; the days and their
// rewards are the rows of res/Data/SigninReward.txt.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class SigninBoard
    {
        /// <summary>
        /// A day's reward: gold and bound points.
        /// </summary>
        public class Day
        {
            public uint Money;
            public uint BindCoin;
        }

        private const byte NeedSign = 0;
        private const byte PartSign = 2;
        private const byte NotYet = 3;

        /// <summary>
        /// The CheckInFail errors (the client's tips Signin_FailError1 to 3).
        /// </summary>
        public const byte SignedToday = 1;
        public const byte NotTheDay = 2;
        public const byte AllSigned = 3;

        public static readonly List<Day> Days = ReadDays();

        /// <summary>
        /// When each day was signed, in order.
        /// </summary>
        private readonly List<DateTime> m_Signs = new List<DateTime>();

        private static List<Day> ReadDays()
        {
            List<Day> days = new List<Day>();
            foreach (string[] row in Tables.Rows("SigninReward.txt"))
            {
                days.Add(new Day { Money = uint.Parse(row[1]), BindCoin = uint.Parse(row[2]) });
            }
            return days;
        }

        public int Signed
        {
            get { return m_Signs.Count; }
        }

        /// <summary>
        /// The days signed from the date on, before the other.
        /// </summary>
        public int SignedBetween(DateTime from, DateTime to)
        {
            return m_Signs.FindAll(sign => sign >= from && sign < to).Count;
        }

        /// <summary>
        /// The day that can be signed today (1-based), or 0 when today's is signed or all are.
        /// </summary>
        public int DayToSign(DateTime now)
        {
            if (m_Signs.Count >= Days.Count || (m_Signs.Count > 0 && m_Signs[m_Signs.Count - 1].Date == now.Date))
            {
                return 0;
            }
            return m_Signs.Count + 1;
        }

        public GameMsg_S2C_GetCheckInInfoResult Board(DateTime now)
        {
            GameMsg_S2C_GetCheckInInfoResult msg = new GameMsg_S2C_GetCheckInInfoResult();
            int toSign = DayToSign(now);
            for (int day = 1; day <= Days.Count; ++day)
            {
                msg.m_DayStates.Add(day <= m_Signs.Count ? PartSign : (day == toSign ? NeedSign : NotYet));
            }
            msg.m_nSigned = (uint)m_Signs.Count;
            msg.m_nCurTime = (uint)(now - new DateTime(1970, 1, 1)).TotalSeconds;
            return msg;
        }

        /// <summary>
        /// Signs the day when it is the one that can be signed today: 0, else why not.
        /// </summary>
        public byte Sign(uint dayId, DateTime now)
        {
            if (m_Signs.Count >= Days.Count)
            {
                return AllSigned;
            }
            if (DayToSign(now) == 0)
            {
                return SignedToday;
            }
            if (dayId != DayToSign(now))
            {
                return NotTheDay;
            }
            m_Signs.Add(now);
            return 0;
        }
    }
}
