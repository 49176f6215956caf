using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Divorce
{
    /// <summary>
    /// The divorce was asked; m_bSmallRoleId is the couple's role with the smaller id.
    /// </summary>
    public class GameMsg_S2C_RequestDivorceSuc : GameMsgBase
    {
        public uint m_bSmallRoleId = 0;

        public GameMsg_S2C_RequestDivorceSuc()
            : base((int)GameMsgType.MSG_S2C_RequestDivorceSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bSmallRoleId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDivorceSuc();
        }
    }
}
