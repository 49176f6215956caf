/*
 * Requests a stage story by writing four fields in order: the story type byte, the main-stage
 * flag, the zone id and the stage id.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    public class GameMsg_C2S_RequestLanternStory : GameMsgBase
    {
        public byte m_StoryType = 0;
        public bool m_IsMainStage = false;
        public byte m_ZoneID = 0;
        public byte m_StageID = 0;

        public GameMsg_C2S_RequestLanternStory()
            : base((int)GameMsgType.MSG_C2S_RequestLanternStory)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StoryType);
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneID);
            DataOut.PutByte(m_StageID);

            return true;
        }
    }
}
