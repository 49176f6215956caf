/*
 * Builds a studio invitation from a list of role ids and an invite type byte.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Studio
{
    public class GameMsg_C2S_InviteStudioPlayer : GameMsgBase
    {
        public List<uint> mInviteList = new List<uint>();
        public byte mInviteType = 0;

        public GameMsg_C2S_InviteStudioPlayer()
            : base((int)GameMsgType.MSG_C2S_InviteStudioPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count is cast to ushort, so up to 65535 ids are written exactly; ids [7, 9] give
            // count 2, then 7, 9, then mInviteType.
            DataOut.PutUShort((ushort)mInviteList.Count);
            for (int i = 0; i < mInviteList.Count; i++)
            {
                DataOut.PutUInt(mInviteList[i]);
            }
            DataOut.PutByte(mInviteType);

            return true;
        }
    }
}
