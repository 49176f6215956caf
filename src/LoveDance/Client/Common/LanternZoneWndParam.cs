namespace LoveDance.Client.Common
{
    /// <summary>
    /// What the lantern zone window opens with: how it was entered, the stars just won, the stage
    /// played, the stage to go on to and whether that one starts by itself.
    /// </summary>
    public class LanternZoneWndParam
    {
        public byte m_EnterZoneType = 0;
        public byte m_StarCount = 0;
        public byte m_CurStage = 0;
        public byte m_NextStage = 0;
        public bool m_AutoStart = false;
    }
}
