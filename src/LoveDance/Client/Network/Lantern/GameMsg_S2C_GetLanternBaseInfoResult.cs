/*
 * Decodes the player's lantern state in one pass: nine scalar fields, then three ushort-counted
 * lists (uint help item ids, LanternPieceInfo records, picture name strings), then the rank and
 * the best zone and stage. Every field is read by position, so this order must match the sender
 * exactly.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The player's lantern state, to enter the lantern world: crystals (and the seconds until the
    /// next one), star dust, stars, sweeping, the stage help items, the pieces, the pictures and
    /// the player's best place.
    /// </summary>
    public class GameMsg_S2C_GetLanternBaseInfoResult : GameMsgBase
    {
        public int m_CurCrystalCount = 0;
        public int m_MaxCrystalCount = 0;
        public float m_CrystalCountdown = 0f;
        public int m_StarDustCount = 0;
        public string m_StarDustName = string.Empty;
        public bool m_StarDustStroy = false;
        public uint m_StarCount = 0;
        public bool m_SweepSwitch = false;
        public uint m_SweepTicketId = 0;
        public List<uint> m_StageHelpPropList = new List<uint>();
        public List<LanternPieceInfo> m_PieceList = new List<LanternPieceInfo>();
        public List<string> m_TotlePicNameList = new List<string>();
        public int m_MyRank = 0;
        public byte m_MyBestZone = 0;
        public byte m_MyBestStage = 0;

        public GameMsg_S2C_GetLanternBaseInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetLanternBaseInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystalCount = DataIn.GetInt();
            m_MaxCrystalCount = DataIn.GetInt();
            m_CrystalCountdown = DataIn.GetFloat();
            m_StarDustCount = DataIn.GetInt();
            m_StarDustName = DataIn.GetPerfixString();
            m_StarDustStroy = DataIn.GetBool();
            m_StarCount = DataIn.GetUInt();
            m_SweepSwitch = DataIn.GetBool();
            m_SweepTicketId = DataIn.GetUInt();

            // These lists are appended to without being cleared, so each decode should go into a
            // fresh instance, such as the one CreateMsg returns.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_StageHelpPropList.Add(DataIn.GetUInt());
            }

            // The same local count is reused for each list; each length is read just before its
            // own loop.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LanternPieceInfo piece = new LanternPieceInfo();
                piece.doDecode(DataIn);
                m_PieceList.Add(piece);
            }

            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_TotlePicNameList.Add(DataIn.GetPerfixString());
            }

            // These three fields come after the lists, so where they start depends on all three
            // list lengths having been read correctly.
            m_MyRank = DataIn.GetInt();
            m_MyBestZone = DataIn.GetByte();
            m_MyBestStage = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternBaseInfoResult();
        }
    }
}
