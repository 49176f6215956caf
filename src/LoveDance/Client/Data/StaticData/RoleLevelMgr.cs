using System.Collections.Generic;
using System.IO;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// res/Data/RoleLevel.txt (columns Level, Exp): the experience a role of the level needs to reach
    /// the next one.
    /// </summary>
    public static class RoleLevelMgr
    {
        private static readonly Dictionary<ushort, uint> s_LevelExp = new Dictionary<ushort, uint>();

        public static void ParseRoleLevelData(Stream stream)
        {
            s_LevelExp.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    s_LevelExp[file.ReadUShort("Level")] = file.ReadUInt("Exp");
                }
            }
        }

        /// <summary>
        /// 0 for a level the table doesn't have (the top level).
        /// </summary>
        public static uint GetLevelExp(ushort level)
        {
            uint exp;
            return s_LevelExp.TryGetValue(level, out exp) ? exp : 0;
        }
    }
}
