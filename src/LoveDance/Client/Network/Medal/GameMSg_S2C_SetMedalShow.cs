/*
 * Decodes the shown medal ids as a ushort count followed by that many 4-byte ints. The list is
 * cleared before reading, so it holds exactly the ids of the latest body, in the order sent.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The ids of the medals the player shows.
    /// </summary>
    public class GameMSg_S2C_SetMedalShow : GameMsgBase
    {
        public List<int> m_listIDs = new List<int>();

        public GameMSg_S2C_SetMedalShow()
            : base((int)GameMsgType.MSG_S2C_SetMedalShow)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listIDs.Clear();
            ushort listIDsCount = DataIn.GetUShort();
            for (int i = 0; i < listIDsCount; i++)
            {
                m_listIDs.Add(DataIn.GetInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSg_S2C_SetMedalShow();
        }
    }
}
