using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Share
{
    /// <summary>
    /// Which shares still earn their first-share reward, one state per ShareUIFlag
    /// (GameMsg_S2C_CanSocialShareFirst), and the extra text the next shared photo carries.
    /// </summary>
    public static class ShareData
    {
        /// <summary>
        /// Sent once with the next photo share ("flag&amp;ExData"), then cleared.
        /// </summary>
        public static string ExData = string.Empty;

        private static readonly Dictionary<ShareUIFlag, bool> s_ShareStates = new Dictionary<ShareUIFlag, bool>();

        /// <summary>
        /// False for a flag the server has not told about.
        /// </summary>
        public static bool GetShareState(ShareUIFlag uiFlag)
        {
            bool canShare;
            return s_ShareStates.TryGetValue(uiFlag, out canShare) && canShare;
        }

        public static void UpdateShareState(GameMsg_S2C_CanSocialShareFirst msg)
        {
            if (msg != null)
            {
                s_ShareStates[(ShareUIFlag)msg.m_nUIFlag] = msg.m_bCanDoFirstShare;
            }
        }

        public static void DestroyData()
        {
            s_ShareStates.Clear();
            ExData = string.Empty;
        }
    }
}
