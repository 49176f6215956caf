/*
 * Sends the IDs of the roles invited into the amusement room: a ushort count, then one uint per ID
 * in list order.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The roles invited into the amusement room.
    /// </summary>
    public class GameMsg_C2S_InviteAmusementPlayer : GameMsgBase
    {
        public List<uint> mInviteList = new List<uint>();

        public GameMsg_C2S_InviteAmusementPlayer()
            : base((int)GameMsgType.MSG_C2S_InviteAmusementPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count is written as a ushort, before the IDs it describes.
            DataOut.PutUShort((ushort)mInviteList.Count);
            for (int i = 0; i < mInviteList.Count; i++)
            {
                DataOut.PutUInt(mInviteList[i]);
            }

            return true;
        }
    }
}
