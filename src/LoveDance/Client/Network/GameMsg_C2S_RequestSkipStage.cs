/*
 * Client request to skip a stage. It uses the same flag, zone and stage layout as
 * GameMsg_C2S_RequestEnterStage, so a stage is addressed the same way in both.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_RequestSkipStage : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;

        public GameMsg_C2S_RequestSkipStage()
            : base((int)GameMsgType.MSG_C2S_RequestSkipStage)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);

            return true;
        }
    }
}
