/*
 * A reply holding one value: doDecode reads a single signed int into m_AmuseSceneID.
 */
namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// m_AmuseSceneID is the amusement scene of the activity's rooms.
    /// </summary>
    public class GameMsg_S2C_GetExtraActivityInfoResult : GameMsgBase
    {
        public int m_AmuseSceneID = 0;

        public GameMsg_S2C_GetExtraActivityInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetExtraActivityInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AmuseSceneID = DataIn.GetInt();

            return true;
        }

        /// <summary>
        /// Returns a new, empty message to be decoded.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetExtraActivityInfoResult();
        }
    }
}
