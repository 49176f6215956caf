namespace LoveDance.Client.Network
{
    /// <summary>
    /// Buys more storage space with the currency the item bag names; the body is empty.
    /// </summary>
    public class GameMsg_C2S_AddStorageCapacity : GameMsgBase
    {
        public GameMsg_C2S_AddStorageCapacity()
            : base((int)GameMsgType.MSG_C2S_AddStorageCapacity)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
