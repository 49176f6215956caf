/*
 * Server reply that the curtain changed, carrying the new curtain index as one byte from 0 to 255,
 * which doDecode reads into m_CurtainIndex.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_ChangeCurtainSuc : GameMsgBase
    {
        public byte m_CurtainIndex = 0;

        public GameMsg_S2C_ChangeCurtainSuc()
            : base((int)GameMsgType.MSG_S2C_ChangeCurtainSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurtainIndex = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeCurtainSuc();
        }
    }
}
