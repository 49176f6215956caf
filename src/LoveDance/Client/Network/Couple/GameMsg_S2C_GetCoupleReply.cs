/*
 * Decodes the reply to the player's couple request. It reads the role ID, name, agreement flag,
 * reason, pair ID, couple date and m_nSmallRoleId, always in this order.
 */
namespace LoveDance.Client.Network.Couple
{
    /// <summary>
    /// The answer to the player's couple request; on agreement, the new couple's data.
    /// </summary>
    public class GameMsg_S2C_GetCoupleReply : GameMsgBase
    {
        public uint m_RoleId = 0;
        public string m_RoleName = string.Empty;
        public bool m_Agree = false;
        public string m_Reason = string.Empty;
        public uint m_PairId = 0;
        public uint m_CoupleDate = 0;
        public uint m_nSmallRoleId = 0;

        public GameMsg_S2C_GetCoupleReply()
            : base((int)GameMsgType.MSG_S2C_GetCoupleReply)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // All seven fields are always read, whatever m_Agree holds. The pair ID, date and
            // m_nSmallRoleId are therefore consumed even on a refusal, and the code does not check
            // any of them.
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_Agree = DataIn.GetBool();
            m_Reason = DataIn.GetPerfixString();
            m_PairId = DataIn.GetUInt();
            m_CoupleDate = DataIn.GetUInt();
            m_nSmallRoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleReply();
        }
    }
}
