/*
 * Decodes the initially shown medal ids: a ushort count followed by that many 4-byte ints. The
 * list is cleared before the loop, so it holds only the ids of this body, in the order sent.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The ids of the medals the player shows.
    /// </summary>
    public class GameMsg_S2C_Medal_Init : GameMsgBase
    {
        public List<int> m_listOnShow = new List<int>();

        public GameMsg_S2C_Medal_Init()
            : base((int)GameMsgType.MSG_S2C_Medal_Init)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listOnShow.Clear();
            ushort listOnShowCount = DataIn.GetUShort();
            for (int i = 0; i < listOnShowCount; i++)
            {
                m_listOnShow.Add(DataIn.GetInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_Init();
        }
    }
}
