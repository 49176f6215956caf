// Stand-in of the game server: its side of the constellation match, encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The answers to the questions, each 0, 1 or 2.
    /// </summary>
    public class GameMsg_C2S_SendAnswer : GameMsgBase
    {
        public byte[] m_Answers = new byte[0];

        public GameMsg_C2S_SendAnswer()
            : base((int)GameMsgType.MSG_C2S_SendAnswer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Answers = new byte[DataIn.GetUShort()];
            for (int i = 0; i < m_Answers.Length; i++)
            {
                m_Answers[i] = DataIn.GetByte();
            }
            return true;
        }
    }

    /// <summary>
    /// The lobby is open, the seconds it stays open and the level it needs.
    /// </summary>
    public class GameMsg_S2C_GetConstellationMatchInfoRes : GameMsgBase
    {
        public uint m_nLeftOpenTime;
        public ushort m_nMinRoleLevel;

        public GameMsg_S2C_GetConstellationMatchInfoRes()
            : base((int)GameMsgType.MSG_S2C_GetConstellationMatchInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(true);
            DataOut.PutUInt(m_nLeftOpenTime);
            DataOut.PutUShort(m_nMinRoleLevel);
            return true;
        }
    }

    public class GameMsg_S2C_EnterConstellationLobbySuc : GameMsgBase
    {
        public bool m_bFirstEnter;
        public int m_nMaxUseCount;
        public int m_nLeftUseCount;
        public readonly List<uint> m_Cards = new List<uint>();

        public GameMsg_S2C_EnterConstellationLobbySuc()
            : base((int)GameMsgType.MSG_S2C_EnterConstellationLobbySuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bFirstEnter);
            DataOut.PutPerfixString(m_bFirstEnter ? "Answer three questions and meet the one your stars match." : string.Empty);
            DataOut.PutInt(m_nMaxUseCount);
            DataOut.PutInt(m_nLeftUseCount);
            DataOut.PutUShort((ushort)m_Cards.Count);
            foreach (uint card in m_Cards)
            {
                DataOut.PutUInt(card);
            }
            return true;
        }
    }

    /// <summary>
    /// The tips key of why the lobby may not be entered, the seconds until it opens and the daily matches.
    /// </summary>
    public class GameMsg_S2C_EnterConstellationLobbyFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public int m_nMaxUseCount;

        public GameMsg_S2C_EnterConstellationLobbyFail()
            : base((int)GameMsgType.MSG_S2C_EnterConstellationLobbyFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strError);
            DataOut.PutInt(0);
            DataOut.PutInt(m_nMaxUseCount);
            return true;
        }
    }

    /// <summary>
    /// The partner found for a role: who, how well their constellations fit, and the questions of
    /// res/Data/ConstellationQuestion.txt with their three answers.
    /// </summary>
    public class GameMsg_S2C_ConstellationMatchSuc : GameMsgBase
    {
        private readonly Role m_Partner;
        private readonly Role m_Role;

        public GameMsg_S2C_ConstellationMatchSuc(Role partner, Role role)
            : base((int)GameMsgType.MSG_S2C_ConstellationMatchSuc)
        {
            m_Partner = partner;
            m_Role = role;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_Partner.RoleID);
            DataOut.PutPerfixString(m_Partner.Name);
            DataOut.PutUShort(m_Partner.Level);
            DataOut.PutByte(m_Partner.Constellation);
            DataOut.PutInt(World.ConstellationMatchRate(m_Role.Constellation, m_Partner.Constellation));
            DataOut.PutPerfixString(string.Empty);
            List<string[]> questions = new List<string[]>(Tables.Rows("ConstellationQuestion.txt"));
            DataOut.PutUShort((ushort)questions.Count);
            foreach (string[] row in questions)
            {
                DataOut.PutPerfixString(row[0]);
                DataOut.PutUShort((ushort)(row.Length - 1));
                for (int i = 1; i < row.Length; i++)
                {
                    DataOut.PutPerfixString(row[i]);
                }
            }
            return true;
        }
    }
}
