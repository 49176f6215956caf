/*
 * Holds a single DynamicPrefabMgr, created on first use, whose fields each own one manager. The
 * managers are built with the instance and never replaced. Other parts of this partial class add
 * further managers in the same way, so every manager is reached through Instance.
 */
using LoveDance.Client.Logic.Guide;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.LevelUp;
using LoveDance.Client.Logic.Login;
using LoveDance.Client.Logic.Tips;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// The managers of the prefabs created on first use (DynamicPrefabMgrBase), one of each.
    /// </summary>
    public partial class DynamicPrefabMgr
    {
        /// <summary>
        /// Created on the first read of Instance and kept from then on; nothing here resets it.
        /// </summary>
        private static DynamicPrefabMgr s_Instance = null;

        /// <summary>
        /// The managers are readonly and built when the instance is, so each property returns the
        /// same object every time.
        /// </summary>
        private readonly GuideArrowMgr m_GuideArrow = new GuideArrowMgr();
        private readonly ToastTipsMgr m_ToastTips = new ToastTipsMgr();
        private readonly FunctionGuideMgr m_FunctionGuide = new FunctionGuideMgr();
        private readonly LevelUpMgr m_LevelUp = new LevelUpMgr();
        private readonly LoginUIMgr m_LoginUI = new LoginUIMgr();

        public static DynamicPrefabMgr Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new DynamicPrefabMgr();
                }
                return s_Instance;
            }
        }

        public GuideArrowMgr GuideArrow
        {
            get { return m_GuideArrow; }
        }

        public ToastTipsMgr ToastTips
        {
            get { return m_ToastTips; }
        }

        public FunctionGuideMgr FunctionGuide
        {
            get { return m_FunctionGuide; }
        }

        public LevelUpMgr LevelUp
        {
            get { return m_LevelUp; }
        }

        public LoginUIMgr LoginUI
        {
            get { return m_LoginUI; }
        }
    }
}
