namespace LoveDance.Client.Data.Amusement
{
    /// <summary>
    /// One scene of the amusement room table (AmusementMgr).
    /// </summary>
    public class AmusementSceneData
    {
        public int m_SceneID = 0;
        /// <summary>
        /// The level that the room loads.
        /// </summary>
        public string m_UnityName = string.Empty;
        /// <summary>
        /// The sprite that stands for the scene in lists.
        /// </summary>
        public string m_IconName = string.Empty;
    }
}
