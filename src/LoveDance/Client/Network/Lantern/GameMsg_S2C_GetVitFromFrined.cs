using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The friends whose stamina was accepted, and those refused with the reason (an
    /// ENetResultCode): a ushort count, then role id and code pairs.
    /// </summary>
    public class GameMsg_S2C_GetVitFromFrined : GameMsgBase
    {
        public List<uint> m_AcceptSucIdList = new List<uint>();
        public Dictionary<uint, ushort> m_AcceptFailIdDic = new Dictionary<uint, ushort>();

        public GameMsg_S2C_GetVitFromFrined()
            : base((int)GameMsgType.MSG_S2C_GetVitFromFrined)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AcceptSucIdList.Clear();
            ushort sucCount = DataIn.GetUShort();
            for (int i = 0; i < sucCount; i++)
            {
                m_AcceptSucIdList.Add(DataIn.GetUInt());
            }
            m_AcceptFailIdDic.Clear();
            ushort failCount = DataIn.GetUShort();
            for (int i = 0; i < failCount; i++)
            {
                uint roleID = DataIn.GetUInt();
                m_AcceptFailIdDic[roleID] = DataIn.GetUShort();
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVitFromFrined();
        }
    }
}
