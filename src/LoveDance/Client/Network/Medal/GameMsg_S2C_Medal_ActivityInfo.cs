/*
 * Decodes the worn medals: a ushort count, then one MedalShowInfo per entry that decodes itself
 * from the buffer. The list is cleared first, so it only ever holds the latest body's entries, in
 * the order the server sent them.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The medals the player wears, by place.
    /// </summary>
    public class GameMsg_S2C_Medal_ActivityInfo : GameMsgBase
    {
        public List<MedalShowInfo> m_listKeys = new List<MedalShowInfo>();

        public GameMsg_S2C_Medal_ActivityInfo()
            : base((int)GameMsgType.MSG_S2C_Medal_ActivityInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listKeys.Clear();
            ushort listKeysCount = DataIn.GetUShort();
            for (int i = 0; i < listKeysCount; i++)
            {
                MedalShowInfo item = new MedalShowInfo();
                item.doDecode(DataIn);
                m_listKeys.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_ActivityInfo();
        }
    }
}
