/*
 * Decodes a broadcast list of role names. The payload is a ushort count followed by that many
 * strings, each appended to m_listUsers.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Charge
{
    /// <summary>
    /// The names of the roles that recharged lately.
    /// </summary>
    public class GameMsg_S2C_GetLongActingRechargeBroadcast : GameMsgBase
    {
        public List<string> m_listUsers = new List<string>();

        public GameMsg_S2C_GetLongActingRechargeBroadcast()
            : base((int)GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The list is not cleared here, so new names are added after any it already holds. An
            // instance from CreateMsg starts empty, and a count of 0 reads no strings.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listUsers.Add(DataIn.GetPerfixString());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLongActingRechargeBroadcast();
        }
    }
}
