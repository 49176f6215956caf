namespace LoveDance.Client.Common
{
    /// <summary>
    /// Result codes of entering a lantern stage (GameMsg_S2C_EnterStageFail.m_ErrorType) besides
    /// the shared ENetResultCode ones.
    /// </summary>
    public static class EnterStageFail
    {
        /// <summary>
        /// The stage is not open yet; the stage list already shows it locked, so no tip is shown.
        /// </summary>
        public const ushort UnLock = 100;
    }
}
