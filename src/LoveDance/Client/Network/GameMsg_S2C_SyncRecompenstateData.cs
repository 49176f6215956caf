/*
 * Decodes one boolean telling whether the privilege can be taken. It registers under
 * MSG_S2C_SyncRoleRecompenstate, not a name matching the class.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// Whether the game privilege can be taken now.
    /// </summary>
    public class GameMsg_S2C_SyncRecompenstateData : GameMsgBase
    {
        /// <summary>
        /// False until doDecode runs.
        /// </summary>
        public bool m_bIsOpen = false;

        public GameMsg_S2C_SyncRecompenstateData()
            : base((int)GameMsgType.MSG_S2C_SyncRoleRecompenstate)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is this single bool.
            m_bIsOpen = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncRecompenstateData();
        }
    }
}
