/*
 * Client request that carries an invite type byte and a list of role IDs.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Player
{
    public class GameMsg_C2S_InvitePlayer : GameMsgBase
    {
        public byte mInviteType = 0;
        public List<uint> mInviteList = new List<uint>();

        public GameMsg_C2S_InvitePlayer()
            : base((int)GameMsgType.MSG_C2S_InvitePlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(mInviteType);
            // The count goes first as a ushort, then one uint per ID, so the list must stay within
            // 65535 entries; three IDs, for example, give a count of 3 followed by three uints.
            DataOut.PutUShort((ushort)mInviteList.Count);
            for (int n = 0; n < mInviteList.Count; n++)
            {
                DataOut.PutUInt(mInviteList[n]);
            }

            return true;
        }
    }
}
