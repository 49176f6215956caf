using LoveDance.Client.Network;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// Whether the game privilege can be taken now; the world shows its button while it can.
    /// </summary>
    public static class RecompenstateData
    {
        public static bool m_IsOpen = false;

        public static void SerializeRecompenstateData(GameMsg_S2C_SyncRecompenstateData msg)
        {
            if (msg != null)
            {
                m_IsOpen = msg.m_bIsOpen;
            }
        }
    }
}
