/*
 * Sends the IDs of the live room's current dancers as a ushort count followed by one uint per ID.
 */
namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The roles that dance in the live room now.
    /// </summary>
    public class GameMsg_C2S_UpdateLiveRoomDancer : GameMsgBase
    {
        public uint[] mDancerRoldId = new uint[0];

        public GameMsg_C2S_UpdateLiveRoomDancer()
            : base((int)GameMsgType.MSG_C2S_UpdateLiveRoomDancer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // An empty array sends a count of 0 and no IDs. The cast keeps only the low 16 bits of
            // a longer length.
            DataOut.PutUShort((ushort)mDancerRoldId.Length);
            for (int i = 0; i < mDancerRoldId.Length; i++)
            {
                DataOut.PutUInt(mDancerRoldId[i]);
            }

            return true;
        }
    }
}
