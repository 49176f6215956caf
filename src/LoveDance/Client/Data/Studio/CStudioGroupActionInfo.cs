using LoveDance.Client.Common;

namespace LoveDance.Client.Data.Studio
{
    /// <summary>
    /// One group pose of a studio theme (StudioInfoMgr): the clip each of up to four places plays.
    /// </summary>
    public class CStudioGroupActionInfo
    {
        public uint m_ID = 0;
        public StudioType m_Theme = StudioType.None;
        public string m_Icon = string.Empty;
        /// <summary>
        /// Pose cards used up the first time the studio takes the pose.
        /// </summary>
        public ushort m_nConsumeItemCount = 0;
        public string m_Pos1Ani = string.Empty;
        public string m_Pos2Ani = string.Empty;
        public string m_Pos3Ani = string.Empty;
        public string m_Pos4Ani = string.Empty;

        /// <summary>
        /// The clip of place 0..3; empty for any other place.
        /// </summary>
        public string GetPosAni(byte pos)
        {
            switch (pos)
            {
                case 0:
                    return m_Pos1Ani;
                case 1:
                    return m_Pos2Ani;
                case 2:
                    return m_Pos3Ani;
                case 3:
                    return m_Pos4Ani;
                default:
                    return string.Empty;
            }
        }
    }
}
