namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// A role in scene m_nSceneID (a SceneMove) changes how it moves (a PlayerMoveType).
    /// </summary>
    public class GameMsg_S2C_PlayerMoveType : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public byte m_nSceneID = 0;
        public byte m_nMoveType = 0;

        public GameMsg_S2C_PlayerMoveType()
            : base((int)GameMsgType.MSG_S2C_PlayerMoveType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nSceneID = DataIn.GetByte();
            m_nMoveType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMoveType();
        }
    }
}
