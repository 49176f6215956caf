/*
 * Keeps the client's current new-player guide step in static fields and tells the UI about it
 * through named Messenger broadcasts. SetNewGuideStep loads the step, action, parameters, blocking
 * flag and tips from a quest guide doc. CheckNewGuideStep then follows state changes for that same
 * quest, and ClearNewGuideStep resets the step. The dialog flags are shared with whatever shows
 * the start and end NPC dialogs, which ShowQuestStartDialog and ShowQuestEndDialog request from
 * the stored doc.
 */
using UnityEngine;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Quest;

namespace LoveDance.Client.Logic.NewGuide
{
    /// <summary>
    /// 新手引导数据
    /// </summary>
    public class NewGuideData
    {
        /// <summary>
        /// Step of the guide in progress; None when no guide is running, which is also what
        /// ClearNewGuideStep restores.
        /// </summary>
        public static NewGuideStep m_CurrentGuideStep = NewGuideStep.None;
        public static ushort m_GuideQuestID = 0;
        public static ushort m_GuideQuestAction = 0;
        public static uint m_GuideQuestParam = 0;
        public static string m_GuideQuestParam2 = string.Empty;
        public static byte m_GuideQuestState = 0;
        public static bool m_GuideBlocking = false;
        public static string m_GuideTips = string.Empty;

        /// <summary>
        /// Set to the current step, together with m_GuideStepComplete, when the guided quest
        /// reaches Finish; both are reset by ClearNewGuideStep.
        /// </summary>
        public static NewGuideStep m_TempGuideStep = NewGuideStep.None;
        public static bool m_GuideStepComplete = false;
        public static bool m_IsTryOnCloth = false;
        public static CQuestDocGuide m_CurQuestDocGuide = null;
        public static bool m_HasShowDialog = false;
        /// <summary>
        /// Raised by CheckNewGuideStep only for the welfare and open-cloth-effect steps when their
        /// quest becomes UnAward, at the same time as m_HasShowDialog is cleared.
        /// </summary>
        public static bool m_NeedShowEndDialog = false;
        public static bool m_InShowDialog = false;

        /// <summary>
        /// questGuideInfo is dereferenced without a check, so it must not be null. The step is the
        /// doc's GuideStep number cast to NewGuideStep, and GuideParam is cast to uint.
        /// </summary>
        public static void SetNewGuideStep(ushort questid, byte state, CQuestDocGuide questGuideInfo, bool needNotice)
        {
            m_GuideQuestID  = questid;
            m_GuideQuestState   = state;
            m_CurrentGuideStep  = (NewGuideStep)(questGuideInfo.GuideStep);
            m_GuideQuestAction = questGuideInfo.GuideAction;
            m_GuideQuestParam   = (uint)questGuideInfo.GuideParam;
            m_GuideQuestParam2  = questGuideInfo.GuideParam2;
            m_GuideBlocking     = questGuideInfo.GuideIsForce;
            m_GuideTips     = questGuideInfo.GuideTips;
            m_CurQuestDocGuide = questGuideInfo;
            
            // Both dialog flags are reset so the new step starts with no dialog marked as shown or
            // showing.
            m_InShowDialog = false;
            m_HasShowDialog = false;

            // The guide arrow is asked for only when needNotice is true; otherwise the state
            // changes without any broadcast.
            if (needNotice)
            {
                Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        public static void ClearNewGuideStep()
        {
            m_CurrentGuideStep = NewGuideStep.None;
            m_GuideQuestID = 0;
            m_GuideQuestAction = 0;
            m_GuideQuestParam = 0;
            m_GuideQuestState = 0;
            m_GuideBlocking = false;
            m_GuideTips = string.Empty;

            m_TempGuideStep = NewGuideStep.None;
            m_GuideStepComplete = false;
            m_IsTryOnCloth = false;
        }

        /// <summary>
        /// Only updates for the quest stored by SetNewGuideStep are used; any other quest id is
        /// ignored entirely, including its state.
        /// </summary>
        public static void CheckNewGuideStep(ushort questid, byte state)
        {
            if (questid == m_GuideQuestID)
            {
                m_GuideQuestState = state;

                // Finish marks the step complete and copies it into m_TempGuideStep; the current
                // step itself is left unchanged.
                if (state == (byte)QuestState.Finish)
                {
                    m_GuideStepComplete = true;
                    m_TempGuideStep = m_CurrentGuideStep;
                }
                else if (state == (byte)QuestState.UnAward)
                {
                    // For UnAward (the state FresherQuestData sets when a target's count reaches
                    // its requirement) each listed step sends its own arrow message; steps not
                    // listed here only have their state stored.
                    if (m_CurrentGuideStep == NewGuideStep.GuideDress)
                    {   // 试装引导
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_BagUseItem", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideHorn)
                    {   // 世界广播引导
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_ChatUseHorn", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideMall)
                    {   // 商城界面关闭引导
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_MallClose", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideGetWelfare)
                    {   // 签到界面关闭引导
                        // For this step and the open-cloth-effect step, the end dialog is flagged
                        // as needed and the shown flag is cleared before the arrow message is
                        // sent.
                        m_HasShowDialog = false;
                        m_NeedShowEndDialog = true;
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_SignedClose", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
                    {   // 名片界面关闭引导
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_InfoCardClose", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideOpenClothEffect)
                    {   // 开启OH关闭引导
                        m_HasShowDialog = false;
                        m_NeedShowEndDialog = true;
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_OnCloseClothEffect ", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideClothEffectLevelUp)
                    {
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_OnCloseClothEffectLevelUp", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                    else if (m_CurrentGuideStep == NewGuideStep.GuideClothEffectReplace)
                    {
                        Messenger.Broadcast("NewGuide_ShowGuideArrow_OnCloseClothEffectReplace", MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the stored doc's start NPC image and text as the two string arguments; does
        /// nothing until SetNewGuideStep has stored a doc.
        /// </summary>
        public static void ShowQuestStartDialog()
        {
            if (m_CurQuestDocGuide != null)
            {
                Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", m_CurQuestDocGuide.GuideStartNPCImage, m_CurQuestDocGuide.GuideStartNPCContent, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        /// <summary>
        /// Same message as the start dialog, carrying the end NPC image and text instead.
        /// </summary>
        public static void ShowQuestEndDialog()
        {
            if (m_CurQuestDocGuide != null)
            {
                Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", m_CurQuestDocGuide.GuideEndNPCImage, m_CurQuestDocGuide.GuideEndNPCContent, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }
}
