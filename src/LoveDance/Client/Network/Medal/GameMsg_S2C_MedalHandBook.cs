/*
 * Decodes the medal library's ids as a ushort count and that many 4-byte ints. Clearing the list
 * first keeps only the ids of the latest body; with a count of zero no ints are read.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The ids of the medals of the medal library.
    /// </summary>
    public class GameMsg_S2C_MedalHandBook : GameMsgBase
    {
        public List<int> m_listKeys = new List<int>();

        public GameMsg_S2C_MedalHandBook()
            : base((int)GameMsgType.MSG_S2C_MedalHandBook)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listKeys.Clear();
            ushort listKeysCount = DataIn.GetUShort();
            for (int i = 0; i < listKeysCount; i++)
            {
                m_listKeys.Add(DataIn.GetInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalHandBook();
        }
    }
}
