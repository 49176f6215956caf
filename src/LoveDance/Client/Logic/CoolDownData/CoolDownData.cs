/*
 * Tracks the remaining cooldown of each cooldown tag as a float. The full list arrives through
 * SerializeCoolDownData and single changes through UpdateCoolDown. Update must be called with each
 * frame's elapsed time, and a tag is dropped as soon as its time runs out.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Logic.CoolDownData
{
    /// <summary>
    /// The item cooldowns the server sent (GameMsg_S2C_GetCoolDown, GameMsg_S2C_UpdateCoolDown),
    /// counted down every frame by Update.
    /// </summary>
    public static class CoolDownData
    {
        private static readonly Dictionary<ushort, float> s_Remains = new Dictionary<ushort, float>();
        private static bool s_bLoaded = false;

        /// <summary>
        /// True once the whole list came; the item bag asks for it until then.
        /// </summary>
        public static bool IsCoolDownDataLoaded
        {
            get { return s_bLoaded; }
        }

        public static void SerializeCoolDownData(List<ItemCoolDown> coolDowns)
        {
            // The full list replaces everything, and loaded is set even for a null or empty list.
            s_Remains.Clear();
            if (coolDowns != null)
            {
                for (int i = 0; i < coolDowns.Count; ++i)
                {
                    UpdateCoolDown(coolDowns[i]);
                }
            }
            s_bLoaded = true;
        }

        public static void UpdateCoolDown(ItemCoolDown coolDown)
        {
            if (coolDown == null)
            {
                return;
            }
            // A time of 0 or less removes the tag, which GetCoolDownTime then reports as ready.
            if (coolDown.m_nCoolDownTime > 0)
            {
                s_Remains[coolDown.m_nCoolDownTag] = coolDown.m_nCoolDownTime;
            }
            else
            {
                s_Remains.Remove(coolDown.m_nCoolDownTag);
            }
        }

        /// <summary>
        /// Whole seconds left, rounded up; 0 when the group is ready.
        /// </summary>
        public static int GetCoolDownTime(ushort coolDownTag)
        {
            float remain;
            if (s_Remains.TryGetValue(coolDownTag, out remain))
            {
                // Rounded up so a partial second still shows: 2.3 gives 3 and 0.01 gives 1.
                return (int)System.Math.Ceiling(remain);
            }
            return 0;
        }

        public static void Update(float deltaTime)
        {
            if (s_Remains.Count == 0)
            {
                return;
            }
            // The keys are copied first because changing a Dictionary while enumerating it throws.
            List<ushort> tags = new List<ushort>(s_Remains.Keys);
            for (int i = 0; i < tags.Count; ++i)
            {
                float remain = s_Remains[tags[i]] - deltaTime;
                // For example, 1.5 left with a step of 0.5 leaves 1.0, and a further step of 1.0
                // reaches 0 and removes the tag.
                if (remain > 0f)
                {
                    s_Remains[tags[i]] = remain;
                }
                else
                {
                    s_Remains.Remove(tags[i]);
                }
            }
        }

        public static void ClearData()
        {
            s_Remains.Clear();
            // IsCoolDownDataLoaded reads false until the next full list arrives.
            s_bLoaded = false;
        }
    }
}
