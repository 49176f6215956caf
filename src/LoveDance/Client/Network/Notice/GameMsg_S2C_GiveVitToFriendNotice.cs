/*
 * Decodes a server notice into the giver's role ID, name and the amount received.
 */
namespace LoveDance.Client.Network.Notice
{
    /// <summary>
    /// A friend gave the player lantern vitality.
    /// </summary>
    public class GameMsg_S2C_GiveVitToFriendNotice : GameMsgBase
    {
        public uint m_nRoleId = 0;
        public string m_RoleName = string.Empty;
        public int m_nGetVitNum = 0;

        public GameMsg_S2C_GiveVitToFriendNotice()
            : base((int)GameMsgType.MSG_S2C_GiveVitToFriendNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The order is fixed: a uint ID, the name as a length-prefixed string, then an int
            // amount; reading in any other order misplaces every later field.
            m_nRoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_nGetVitNum = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GiveVitToFriendNotice();
        }
    }
}
