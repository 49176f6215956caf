/*
 * Parses the four studio tables into static collections, reading each stream row by row with
 * XQFileStream, and answers lookups on them by id, by theme, or by place in a group pose. Each
 * Parse method first empties its own collection, so parsing again replaces the old rows instead of
 * adding to them. The lookups find nothing until their table has been parsed. A row with a
 * repeated id is logged and skipped, so the first row with an id wins; backdrops and group poses
 * also reject id 0. Themes are keyed in a dictionary, while the other tables are lists searched in
 * table order.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Studio;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The studio tables in res/Data/: StudioTheme.txt (ID, RequiredLevel, RequiredItemCount,
    /// RenewItemCount, MaxPlayer), StudioBG.txt (ID, Theme, Texture), StudioGroupAction.txt (ID,
    /// Theme, Icon, ConsumeItemCount, Pos1Ani, Pos2Ani, Pos3Ani, Pos4Ani) and
    /// StudioSingleAction.txt (Ani: the solo clips every studio loads). Theme is the StudioType
    /// number; lists keep the table's order.
    /// </summary>
    public static class StudioInfoMgr
    {
        /// <summary>
        /// Themes are keyed by id for direct lookup; the other tables are lists, so each of their
        /// lookups costs one pass over the table.
        /// </summary>
        private static readonly Dictionary<uint, CStudioThemeInfo> s_Themes = new Dictionary<uint, CStudioThemeInfo>();
        private static readonly List<CStudioBGInfo> s_Backgrounds = new List<CStudioBGInfo>();
        private static readonly List<CStudioGroupActionInfo> s_GroupActions = new List<CStudioGroupActionInfo>();
        /// <summary>
        /// Solo clip names are trimmed and blank rows left out; a repeated name is kept, so a row
        /// appearing twice yields two entries.
        /// </summary>
        private static readonly List<string> s_SingleActions = new List<string>();

        public static void ParseStudioThemeData(Stream stream)
        {
            s_Themes.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CStudioThemeInfo info = new CStudioThemeInfo();
                    info.m_nThemeID = file.ReadUInt("ID");
                    info.m_RequiredLevel = file.ReadInt("RequiredLevel");
                    info.m_nRequiredItemCount = file.ReadUShort("RequiredItemCount");
                    info.m_nRenewRequirtedItemCount = file.ReadUShort("RenewItemCount");
                    info.m_MaxPlayerCount = file.ReadInt("MaxPlayer");
                    // Theme id 0 is accepted here, unlike in the backdrop and group pose tables;
                    // only a repeat is rejected, which leaves the earlier row in place.
                    if (s_Themes.ContainsKey(info.m_nThemeID))
                    {
                        Debug.LogError("StudioInfoMgr: repeated theme id in row " + file.RowNumber);
                        continue;
                    }
                    s_Themes.Add(info.m_nThemeID, info);
                }
            }
        }

        public static void ParseStudioBGData(Stream stream)
        {
            s_Backgrounds.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CStudioBGInfo info = new CStudioBGInfo();
                    info.m_nBGID = file.ReadUShort("ID");
                    // The raw number is cast to StudioType with no range check, so a value with no
                    // named member is still stored, and only a lookup passing that same number
                    // finds it.
                    info.m_Theme = (StudioType)file.ReadInt("Theme");
                    info.m_strTexture = file.ReadString("Texture");
                    // A repeat is found through GetStudioBGByID over the rows kept so far, so the
                    // first backdrop with an id wins. Example: rows with ids 5, 0, 5 keep only the
                    // first; the second and third are logged and skipped.
                    if (info.m_nBGID == 0 || GetStudioBGByID(info.m_nBGID) != null)
                    {
                        Debug.LogError("StudioInfoMgr: bad or repeated backdrop id in row " + file.RowNumber);
                        continue;
                    }
                    s_Backgrounds.Add(info);
                }
            }
        }

        public static void ParseStudioGroupActionData(Stream stream)
        {
            s_GroupActions.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    CStudioGroupActionInfo info = new CStudioGroupActionInfo();
                    info.m_ID = file.ReadUInt("ID");
                    info.m_Theme = (StudioType)file.ReadInt("Theme");
                    info.m_Icon = file.ReadString("Icon");
                    info.m_nConsumeItemCount = file.ReadUShort("ConsumeItemCount");
                    info.m_Pos1Ani = file.ReadString("Pos1Ani");
                    info.m_Pos2Ani = file.ReadString("Pos2Ani");
                    info.m_Pos3Ani = file.ReadString("Pos3Ani");
                    info.m_Pos4Ani = file.ReadString("Pos4Ani");
                    // Same rule as backdrops: id 0, or an id already kept through
                    // GetGroupActionInfoByID, is logged and the row skipped.
                    if (info.m_ID == 0 || GetGroupActionInfoByID(info.m_ID) != null)
                    {
                        Debug.LogError("StudioInfoMgr: bad or repeated group pose id in row " + file.RowNumber);
                        continue;
                    }
                    s_GroupActions.Add(info);
                }
            }
        }

        public static void ParseStudioSingleActionData(Stream stream)
        {
            s_SingleActions.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    // Trim drops surrounding white space, so a row holding only spaces counts as
                    // blank and is skipped instead of adding an empty clip name.
                    string ani = file.ReadString("Ani").Trim();
                    if (ani.Length > 0)
                    {
                        s_SingleActions.Add(ani);
                    }
                }
            }
        }

        /// <summary>
        /// Null for a theme the table lacks.
        /// </summary>
        public static CStudioThemeInfo GetThemeInfoByID(uint themeID)
        {
            CStudioThemeInfo info;
            return s_Themes.TryGetValue(themeID, out info) ? info : null;
        }

        /// <summary>
        /// The backdrops of a theme; a new list, empty for a theme without backdrops.
        /// </summary>
        public static List<CStudioBGInfo> GetThemeListBGInfo(StudioType theme)
        {
            List<CStudioBGInfo> list = new List<CStudioBGInfo>();
            for (int i = 0; i < s_Backgrounds.Count; ++i)
            {
                // Matches on the StudioType number read from the Theme column, and the result
                // keeps table order.
                if (s_Backgrounds[i].m_Theme == theme)
                {
                    list.Add(s_Backgrounds[i]);
                }
            }
            return list;
        }

        public static CStudioBGInfo GetStudioBGByID(ushort bgID)
        {
            // Linear search returning the first match; parsing drops repeats, so there is at most
            // one. Id 0 never matches, since such rows are never kept.
            for (int i = 0; i < s_Backgrounds.Count; ++i)
            {
                if (s_Backgrounds[i].m_nBGID == bgID)
                {
                    return s_Backgrounds[i];
                }
            }
            return null;
        }

        public static List<string> GetSingleActionList()
        {
            // Returns the stored list itself, not a copy. A caller that adds or removes names
            // changes what every later caller sees, and the next ParseStudioSingleActionData
            // empties this same list in place.
            return s_SingleActions;
        }

        /// <summary>
        /// The group poses of a theme; a new list, empty for a theme without group poses.
        /// </summary>
        public static List<CStudioGroupActionInfo> GetThemeGroupActionList(StudioType theme)
        {
            List<CStudioGroupActionInfo> list = new List<CStudioGroupActionInfo>();
            for (int i = 0; i < s_GroupActions.Count; ++i)
            {
                if (s_GroupActions[i].m_Theme == theme)
                {
                    list.Add(s_GroupActions[i]);
                }
            }
            return list;
        }

        public static CStudioGroupActionInfo GetGroupActionInfoByID(uint actionID)
        {
            // The parser also calls this to spot repeats, so during parsing it sees only the rows
            // added so far.
            for (int i = 0; i < s_GroupActions.Count; ++i)
            {
                if (s_GroupActions[i].m_ID == actionID)
                {
                    return s_GroupActions[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The clip that place pos (0..3) plays in group pose actionID; empty for an unknown pose
        /// or place.
        /// </summary>
        public static string GetGroupActionNameByPos(uint actionID, byte pos)
        {
            CStudioGroupActionInfo info = GetGroupActionInfoByID(actionID);
            return info != null ? info.GetPosAni(pos) : string.Empty;
        }
    }
}
