/*
 * Loads achievement rows into a lookup by id and serves them. Each ParseAchieveData call builds a
 * new table, so a table that GetAllAchieve returned earlier still holds the old rows. m_nCount is
 * set from the new table's count after all rows are read.
 */
using System.IO;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The achievement table, res/Data/Achieve.txt (columns ID, Name, Icon), in file order by id.
    /// </summary>
    public static class AchieveInfoMgr
    {
        private static XQHashtable s_Achieves = new XQHashtable();

        public static int m_nCount = 0;

        public static void ParseAchieveData(Stream stream)
        {
            s_Achieves = new XQHashtable();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CAchieveInfo info = new CAchieveInfo();
                    info.m_nID = file.ReadUShort("ID");
                    info.m_strName = file.ReadString("Name");
                    info.m_strIcon = file.ReadString("Icon");
                    s_Achieves[info.m_nID] = info;
                }
            }
            m_nCount = s_Achieves.Count;
        }

        public static XQHashtable GetAllAchieve()
        {
            return s_Achieves;
        }

        public static CAchieveInfo GetByID(ushort id)
        {
            // The as cast gives null for an entry that is not a CAchieveInfo.
            return s_Achieves[id] as CAchieveInfo;
        }
    }
}
