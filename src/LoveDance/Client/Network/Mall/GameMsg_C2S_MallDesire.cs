namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Puts the goods of item nTypeID on the player's wish list.
    /// </summary>
    public class GameMsg_C2S_MallDesire : GameMsgBase
    {
        public uint nTypeID = 0;

        public GameMsg_C2S_MallDesire()
            : base((int)GameMsgType.MSG_C2S_MallDesire)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(nTypeID);

            return true;
        }
    }
}
