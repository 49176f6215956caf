/*
 * Keeps the last trial card use sent by the server and counts its reset time down each frame.
 * SerializeExperienceCardInfo overwrites the record, and OnUpdate must be called with each frame's
 * elapsed time. When the countdown reaches zero, the used count and item list are cleared in
 * place. ClearData swaps in a fresh record.
 */
namespace LoveDance.Client.Logic.Experience
{
    /// <summary>
    /// The trial card use the server sent last (ExperienceLogic); when its reset time runs out the
    /// count and the goods start again.
    /// </summary>
    public static class ExperienceData
    {
        public static ExperienceCardInfo m_ExperienceCardInfo = new ExperienceCardInfo();

        public static void SerializeExperienceCardInfo(int usedTime, System.Collections.Generic.List<uint> usedItems, uint resetTime)
        {
            m_ExperienceCardInfo.m_HasUsedTime = usedTime;
            m_ExperienceCardInfo.m_ListUsedItem.Clear();
            if (usedItems != null)
            {
                m_ExperienceCardInfo.m_ListUsedItem.AddRange(usedItems);
            }
            m_ExperienceCardInfo.m_fResetTime = resetTime;
        }

        public static void OnUpdate(float deltaTime)
        {
            // A time of zero or less means no countdown is running, so the record is left
            // untouched.
            if (m_ExperienceCardInfo.m_fResetTime <= 0f)
            {
                return;
            }
            m_ExperienceCardInfo.m_fResetTime -= deltaTime;
            // Clamped to zero: 0.5 minus a 0.8 frame gives -0.3, which is stored as 0. Later calls
            // then return early.
            if (m_ExperienceCardInfo.m_fResetTime <= 0f)
            {
                m_ExperienceCardInfo.m_fResetTime = 0f;
                m_ExperienceCardInfo.m_HasUsedTime = 0;
                m_ExperienceCardInfo.m_ListUsedItem.Clear();
            }
        }

        public static void ClearData()
        {
            m_ExperienceCardInfo = new ExperienceCardInfo();
        }
    }
}
