/*
 * Decodes the success reply to enlarging the storage: one signed int with the new capacity, stored
 * in mStorgeCapacity. CreateMsg hands out a fresh instance, so each received message decodes into
 * its own object.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// The storage was enlarged to mStorgeCapacity slots.
    /// </summary>
    public class GameMsg_S2C_AddStorageSuccess : GameMsgBase
    {
        public int mStorgeCapacity = 0;

        public GameMsg_S2C_AddStorageSuccess()
            : base((int)GameMsgType.MSG_S2C_AddStorageSuccess)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mStorgeCapacity = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddStorageSuccess();
        }
    }
}
