/*
 * Client request to quick-finish a parclose. It writes a mainline flag, then zone and stage
 * indexes of one byte each, in that order. RequestEnterStage and RequestSkipStage use the same
 * three-field layout.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_QuickFinishParclose : GameMsgBase
    {
        public bool m_bIsMainline = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;

        public GameMsg_C2S_QuickFinishParclose()
            : base((int)GameMsgType.MSG_C2S_QuickFinishParclose)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bIsMainline);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);

            return true;
        }
    }
}
