using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Network.SystemSetting
{
    /// <summary>
    /// What the server decides for this client: which functions are open and the limits it sets.
    /// Sent once with the role (the "SystemSetting" buffer of the create-role message).
    /// </summary>
    public class SystemManager
    {
        private static readonly SystemManager s_SysMgr = new SystemManager();

        public static SystemManager SysMgr
        {
            get { return s_SysMgr; }
        }

        /// <summary>
        /// Open state by FunctionSwitch id; a function the server did not name is closed.
        /// </summary>
        public Dictionary<ushort, bool> m_functionSwitchDic = new Dictionary<ushort, bool>();

        public bool m_RechargeOpen = false;
        public bool m_FirstRechargeOpen = false;
        public PlayerMoveType m_DefPlayerMoveType = PlayerMoveType.Walk;

        public uint m_ExperienceCard = 0;
        public int m_ExperienceMaxUsedTime = 0;
        public List<byte> m_ExperienceClothTypes = new List<byte>();

        public uint m_EncounterPhotoCard = 0;
        public string m_GuideMusic = string.Empty;
        public List<HeartBeatEffectInfo> m_HeartBeatEffectInfo = new List<HeartBeatEffectInfo>();
        public uint m_MinIntiForMarry = 0;
        public ushort m_RequiredLevelToLive = 0;
        public uint m_StudioActivityTime = 0;
        public uint m_nRedEnvelopeValue = 0;
        public uint m_nSocialShareRewardBindMCoin = 0;
        /// <summary>
        /// Seconds between two position reports while LBS is on.
        /// </summary>
        public float m_nUpdateLBSPosInterval = 0f;
        public string m_strSocialShareText = string.Empty;

        /// <summary>
        /// The loading screen's advertisement, sent when a role must be created.
        /// </summary>
        public string m_LoadingAD = string.Empty;

        private SystemManager()
        {
        }

        public bool GetFunctionState(FunctionSwitch function)
        {
            bool open;
            return m_functionSwitchDic.TryGetValue((ushort)function, out open) && open;
        }

        public bool IsExperienceClothType(byte clothType)
        {
            return m_ExperienceClothTypes.Contains(clothType);
        }

        /// <summary>
        /// Layout: ushort count, then count x (ushort function id, bool open); bool recharge open,
        /// bool first recharge open, byte default move type, uint experience card item,
        /// int experience card max uses, byte count + count x byte experience cloth types,
        /// uint encounter photo card item, string guide music, byte count + count x (int points,
        /// byte level) heart-beat effects, uint min intimacy to marry, ushort level to enter live
        /// rooms, uint studio activity time, uint red envelope value, uint share reward bind coins,
        /// float LBS report interval, string share text.
        /// </summary>
        public void LoadSystemSetInfo(NetReadBuffer DataIn)
        {
            DestroySysData();
            if (DataIn == null)
            {
                Debug.LogError("SystemManager LoadSystemSetInfo, buffer can not be null.");
                return;
            }

            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                ushort id = DataIn.GetUShort();
                m_functionSwitchDic[id] = DataIn.GetBool();
            }

            m_RechargeOpen = DataIn.GetBool();
            m_FirstRechargeOpen = DataIn.GetBool();
            m_DefPlayerMoveType = (PlayerMoveType)DataIn.GetByte();

            m_ExperienceCard = DataIn.GetUInt();
            m_ExperienceMaxUsedTime = DataIn.GetInt();
            byte clothCount = DataIn.GetByte();
            for (int i = 0; i < clothCount; ++i)
            {
                m_ExperienceClothTypes.Add(DataIn.GetByte());
            }

            m_EncounterPhotoCard = DataIn.GetUInt();
            m_GuideMusic = DataIn.GetPerfixString();

            byte effectCount = DataIn.GetByte();
            for (int i = 0; i < effectCount; ++i)
            {
                HeartBeatEffectInfo info = new HeartBeatEffectInfo();
                info.m_HBPoint = DataIn.GetInt();
                info.m_EffectLev = DataIn.GetByte();
                m_HeartBeatEffectInfo.Add(info);
            }

            m_MinIntiForMarry = DataIn.GetUInt();
            m_RequiredLevelToLive = DataIn.GetUShort();
            m_StudioActivityTime = DataIn.GetUInt();
            m_nRedEnvelopeValue = DataIn.GetUInt();
            m_nSocialShareRewardBindMCoin = DataIn.GetUInt();
            m_nUpdateLBSPosInterval = DataIn.GetFloat();
            m_strSocialShareText = DataIn.GetPerfixString();
        }

        /// <summary>
        /// Back to the state before a role was sent: every function closed.
        /// </summary>
        public void DestroySysData()
        {
            m_functionSwitchDic.Clear();
            m_RechargeOpen = false;
            m_FirstRechargeOpen = false;
            m_DefPlayerMoveType = PlayerMoveType.Walk;
            m_ExperienceCard = 0;
            m_ExperienceMaxUsedTime = 0;
            m_ExperienceClothTypes.Clear();
            m_EncounterPhotoCard = 0;
            m_GuideMusic = string.Empty;
            m_HeartBeatEffectInfo.Clear();
            m_MinIntiForMarry = 0;
            m_RequiredLevelToLive = 0;
            m_StudioActivityTime = 0;
            m_nRedEnvelopeValue = 0;
            m_nSocialShareRewardBindMCoin = 0;
            m_nUpdateLBSPosInterval = 0f;
            m_strSocialShareText = string.Empty;
        }
    }
}
