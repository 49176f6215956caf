using System.Collections.Generic;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// The prize wheel: free draws left, its version (negative: no wheel), the card and points
    /// items and counts, the prizes, the seconds to the next reset, the intro text and from which
    /// rarity prizes are marked VIP.
    /// </summary>
    public class GameMsg_S2C_SyncLuckDrawRes : GameMsgBase
    {
        public byte m_FreeChance = 0;
        public short m_LuckDrawVer = -1;
        public uint m_CardId = 0;
        public ushort m_CardCount = 0;
        public uint m_CoinId = 0;
        public ushort m_CoinCount = 0;
        public List<LuckDrawPrizeBase> m_LuckDrawList = new List<LuckDrawPrizeBase>();
        public float m_LuckDrawResetTime = 0.0f;
        public string m_strIntro = string.Empty;
        public bool m_IsShowVip = false;
        public byte m_VipItemType = 0;

        public GameMsg_S2C_SyncLuckDrawRes()
            : base((int)GameMsgType.MSG_S2C_SyncLuckDrawRes)
        {
        }

        /// <summary>
        /// A negative version ends the body after it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FreeChance = DataIn.GetByte();
            m_LuckDrawVer = DataIn.GetShort();
            if (m_LuckDrawVer >= 0)
            {
                m_CardId = DataIn.GetUInt();
                m_CardCount = DataIn.GetUShort();
                m_CoinId = DataIn.GetUInt();
                m_CoinCount = DataIn.GetUShort();
                m_LuckDrawList.Clear();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    m_LuckDrawList.Add(LuckDrawPrizeBase.CreatePrize(DataIn));
                }
                m_LuckDrawResetTime = (float)DataIn.GetUInt();
                m_strIntro = DataIn.GetPerfixString();
                m_IsShowVip = DataIn.GetBool();
                m_VipItemType = DataIn.GetByte();
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncLuckDrawRes();
        }
    }
}
