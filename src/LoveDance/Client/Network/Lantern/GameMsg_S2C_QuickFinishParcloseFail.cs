/*
 * Decodes a failed stage sweep reply whose single byte code selects the tips text to show.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// m_nError names the tips text "LanternZone_SweepError" + code.
    /// </summary>
    public class GameMsg_S2C_QuickFinishParcloseFail : GameMsgBase
    {
        public byte m_nError = 0;

        public GameMsg_S2C_QuickFinishParcloseFail()
            : base((int)GameMsgType.MSG_S2C_QuickFinishParcloseFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The code is unsigned, from 0 to 255. For example, 3 selects LanternZone_SweepError3.
            m_nError = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuickFinishParcloseFail();
        }
    }
}
