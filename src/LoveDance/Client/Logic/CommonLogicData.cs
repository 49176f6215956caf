using UnityEngine;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// The roles every part of the client refers to: the logged-in player and the guide NPC.
    /// </summary>
    public static class CommonLogicData
    {
        /// <summary>
        /// Set when the role arrives from the server (PlayerManager.CreateMainPlayerLogic).
        /// </summary>
        public static PlayerBase MainPlayer { get; set; }

        public static uint MainPlayerID { get; set; }

        /// <summary>
        /// The dancer of the guide match, while one is shown.
        /// </summary>
        public static PlayerBase NpcPlayer { get; set; }

        public static bool IsMainPlayer(uint roleID)
        {
            return roleID != 0 && roleID == MainPlayerID;
        }

        /// <summary>
        /// On leaving the role: its objects are destroyed and forgotten.
        /// </summary>
        public static void DestroyCommonData()
        {
            if (MainPlayer != null)
            {
                Object.Destroy(MainPlayer.gameObject);
            }
            if (NpcPlayer != null)
            {
                Object.Destroy(NpcPlayer.gameObject);
            }
            MainPlayer = null;
            MainPlayerID = 0;
            NpcPlayer = null;
        }
    }
}
