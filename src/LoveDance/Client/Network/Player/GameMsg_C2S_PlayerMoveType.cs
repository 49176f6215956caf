using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The main player's way of moving (walk, fly, ...) in the scene m_nSceneID.
    /// </summary>
    public class GameMsg_C2S_PlayerMoveType : GameMsgBase
    {
        public ushort m_nSceneID = 0;
        public byte m_nMoveType = 0;

        public GameMsg_C2S_PlayerMoveType()
            : base((int)GameMsgType.MSG_C2S_PlayerMoveType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSceneID);
            DataOut.PutByte(m_nMoveType);

            return true;
        }
    }
}
