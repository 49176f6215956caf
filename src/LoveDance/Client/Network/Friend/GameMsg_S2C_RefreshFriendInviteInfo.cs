/*
 * Decodes an int invite count followed by a ushort-counted list of uint friend ids, replacing any
 * ids a previous decode left in m_ListInvalidFriendID.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// How many friends the player invited to the lantern stages, and the friends it can't invite.
    /// </summary>
    public class GameMsg_S2C_RefreshFriendInviteInfo : GameMsgBase
    {
        public int m_nInviteCount = 0;
        public List<uint> m_ListInvalidFriendID = new List<uint>();

        public GameMsg_S2C_RefreshFriendInviteInfo()
            : base((int)GameMsgType.MSG_S2C_RefreshFriendInviteInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviteCount = DataIn.GetInt();
            m_ListInvalidFriendID.Clear();
            // Each id is a bare uint with no nested record, so a count of 3 reads three uints in a
            // row, and a count of 0 leaves the list empty.
            ushort listInvalidFriendIDCount = DataIn.GetUShort();
            for (int i = 0; i < listInvalidFriendIDCount; i++)
            {
                m_ListInvalidFriendID.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshFriendInviteInfo();
        }
    }
}
