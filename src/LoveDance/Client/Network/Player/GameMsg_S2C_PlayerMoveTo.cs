/*
 * Server message for a role's move: the role ID, a scene byte, a position of three floats and a
 * direction of two floats on X and Z.
 */
namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// A role moves in scene m_nSceneID (a SceneMove) from the position in the direction given.
    /// </summary>
    public class GameMsg_S2C_PlayerMoveTo : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public byte m_nSceneID = 0;
        public float m_fPosX = 0;
        public float m_fPosY = 0;
        public float m_fPosZ = 0;
        public float m_fDirectionX = 0;
        public float m_fDirectionZ = 0;

        public GameMsg_S2C_PlayerMoveTo()
            : base((int)GameMsgType.MSG_S2C_PlayerMoveTo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // These are seven reads in a fixed order, and no Y component of the direction is read.
            m_nRoleID = DataIn.GetUInt();
            m_nSceneID = DataIn.GetByte();
            m_fPosX = DataIn.GetFloat();
            m_fPosY = DataIn.GetFloat();
            m_fPosZ = DataIn.GetFloat();
            m_fDirectionX = DataIn.GetFloat();
            m_fDirectionZ = DataIn.GetFloat();

            return true;
        }

        /// <summary>
        /// Returns a fresh instance for each received move.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMoveTo();
        }
    }
}
