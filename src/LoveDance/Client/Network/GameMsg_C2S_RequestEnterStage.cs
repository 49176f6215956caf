/*
 * Client request to enter a stage. The stage is identified by a main-stage flag and one-byte zone
 * and stage indexes, written in that order, so each index runs from 0 to 255.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_RequestEnterStage : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;

        public GameMsg_C2S_RequestEnterStage()
            : base((int)GameMsgType.MSG_C2S_RequestEnterStage)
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
