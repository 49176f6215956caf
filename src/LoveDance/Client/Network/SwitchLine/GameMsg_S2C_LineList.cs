/*
 * Decodes the server's line list: a ushort count, then per line an int id, a name read with
 * GetPerfixString, and two ints for the current and maximum role counts.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.SwitchLine;

namespace LoveDance.Client.Network.SwitchLine
{
    /// <summary>
    /// The server's lines: each id, name, the roles on it and the most it takes.
    /// </summary>
    public class GameMsg_S2C_LineList : GameMsgBase
    {
        public List<LineInfo> m_Lines = new List<LineInfo>();

        public GameMsg_S2C_LineList()
            : base((int)GameMsgType.MSG_S2C_LineList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each LineInfo is built from these four reads and added to m_Lines in wire order; a
            // count of 0 adds nothing.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LineInfo line = new LineInfo();
                line.m_nLineID = DataIn.GetInt();
                line.m_strName = DataIn.GetPerfixString();
                line.m_nRoleCount = DataIn.GetInt();
                line.m_nMaxRoles = DataIn.GetInt();
                m_Lines.Add(line);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LineList();
        }
    }
}
