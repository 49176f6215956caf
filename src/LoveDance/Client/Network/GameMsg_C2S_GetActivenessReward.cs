namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetActivenessReward : GameMsgBase
    {
        /// <summary>
        /// This is a ushort and the body's only field, so reward indexes run from 0 to 65535.
        /// </summary>
        public ushort Index = 0;

        public GameMsg_C2S_GetActivenessReward()
            : base((int)GameMsgType.MSG_C2S_GetActivenessReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(Index);

            return true;
        }
    }
}
