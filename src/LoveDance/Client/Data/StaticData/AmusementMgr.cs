/*
 * Loads the amusement room's scene and pose tables and answers lookups on them. Scenes go into a
 * dictionary for lookup by id and into a list for ordered listing; each row is added to both or
 * neither, which keeps them in step. Poses go into one list, searched by id or read by index. Each
 * parse clears its collections first, so a reload replaces rather than appends. The collections
 * are readonly, so references to them stay valid across reloads.
 */
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Data.Amusement;
using UnityEngine;

namespace LoveDance.Client.Data.StaticData
{
    /// <summary>
    /// The amusement room tables: res/Data/AmusementScene.txt (columns ID, UnityName, Icon) and
    /// res/Data/AmusementPose.txt (columns ID, BoyAni, GirlAni). The poses keep the table's order,
    /// which is the order the pose button cycles through.
    /// </summary>
    public static class AmusementMgr
    {
        private static readonly Dictionary<int, AmusementSceneData> s_Scenes = new Dictionary<int, AmusementSceneData>();
        private static readonly List<AmusementPoseData> s_Poses = new List<AmusementPoseData>();
        private static readonly List<AmusementSceneData> s_SceneList = new List<AmusementSceneData>();

        public static void ParseAmusementSceneData(Stream stream)
        {
            s_Scenes.Clear();
            s_SceneList.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    AmusementSceneData scene = new AmusementSceneData();
                    scene.m_SceneID = file.ReadInt("ID");
                    scene.m_UnityName = file.ReadString("UnityName");
                    scene.m_IconName = file.ReadString("Icon");
                    // A repeated id is logged and skipped, so the first row with that id wins and
                    // the list never holds a scene the dictionary lacks.
                    if (s_Scenes.ContainsKey(scene.m_SceneID))
                    {
                        Debug.LogError("AmusementMgr: repeated scene id in row " + file.RowNumber);
                        continue;
                    }
                    s_Scenes.Add(scene.m_SceneID, scene);
                    s_SceneList.Add(scene);
                }
            }
        }

        public static void ParseAmusementPoseData(Stream stream)
        {
            s_Poses.Clear();
            using (XQFileStream file = new XQFileStream(stream))
            {
                while (file.ReadRow())
                {
                    AmusementPoseData pose = new AmusementPoseData();
                    pose.m_PoseID = file.ReadInt("ID");
                    pose.m_BoyAniName = file.ReadString("BoyAni");
                    pose.m_GirlAniName = file.ReadString("GirlAni");
                    // The duplicate check searches the poses read so far, so n poses cost up to
                    // n*(n-1)/2 comparisons (4950 for 100). The first row with an id wins.
                    if (GetAmusementPoseByID(pose.m_PoseID) != null)
                    {
                        Debug.LogError("AmusementMgr: repeated pose id in row " + file.RowNumber);
                        continue;
                    }
                    s_Poses.Add(pose);
                }
            }
        }

        /// <summary>
        /// Null for a scene the table lacks.
        /// </summary>
        public static AmusementSceneData GetAmusementSceneByID(int sceneID)
        {
            AmusementSceneData scene;
            return s_Scenes.TryGetValue(sceneID, out scene) ? scene : null;
        }

        /// <summary>
        /// The scenes in the table's order.
        /// </summary>
        public static List<AmusementSceneData> GetAmusementSceneList()
        {
            // Returns the shared list itself, not a copy. Changing it changes what every caller
            // sees, and the next ParseAmusementSceneData clears it.
            return s_SceneList;
        }

        public static int GetAmusementPoseTotalCount()
        {
            return s_Poses.Count;
        }

        /// <summary>
        /// Null outside 0..count-1.
        /// </summary>
        public static AmusementPoseData GetAmusementPoseByIndex(int index)
        {
            if (index < 0 || index >= s_Poses.Count)
            {
                return null;
            }
            return s_Poses[index];
        }

        public static AmusementPoseData GetAmusementPoseByID(int poseID)
        {
            // Returns the first pose in table order with this id, or null when none has it.
            for (int i = 0; i < s_Poses.Count; ++i)
            {
                if (s_Poses[i].m_PoseID == poseID)
                {
                    return s_Poses[i];
                }
            }
            return null;
        }
    }
}
