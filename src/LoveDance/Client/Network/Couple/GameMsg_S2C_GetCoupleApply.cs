/*
 * Decodes an incoming couple request: the role ID as a uint, then the role name string, read in
 * that order.
 */
namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// A role asks the player to become a couple.
    /// </summary>
    public class GameMsg_S2C_GetCoupleApply : GameMsgBase
    {
        public uint m_RoleId = 0;
        public string m_RoleName = string.Empty;

        public GameMsg_S2C_GetCoupleApply()
            : base((int)GameMsgType.MSG_S2C_GetCoupleApply)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            // The name is read after the ID. Swapping the two reads would misread both.
            m_RoleName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleApply();
        }
    }
}
