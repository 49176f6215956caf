/*
 * Decodes one stage's data, handing the whole body to LanternStageInfo.doDecode.
 */
using LoveDance.Client.Network.Lantern;

namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_SendZoneStageInfo : GameMsgBase
    {
        /// <summary>
        /// One object per message instance, created with it.
        /// </summary>
        public LanternStageInfo m_StageInfo = new LanternStageInfo();

        public GameMsg_S2C_SendZoneStageInfo()
            : base((int)GameMsgType.MSG_S2C_SendZoneStageInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing else is read, so the stage info must fill the body.
            m_StageInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendZoneStageInfo();
        }
    }
}
