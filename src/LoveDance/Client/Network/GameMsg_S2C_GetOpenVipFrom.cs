using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The ways the player became VIP whose extra reward is still to be asked for.
    /// </summary>
    public class GameMsg_S2C_GetOpenVipFrom : GameMsgBase
    {
        public List<byte> m_ListOpenVipFrom = new List<byte>();

        public GameMsg_S2C_GetOpenVipFrom()
            : base((int)GameMsgType.MSG_S2C_GetOpenVipFrom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ListOpenVipFrom.Clear();
            ushort listOpenVipFromCount = DataIn.GetUShort();
            for (int i = 0; i < listOpenVipFromCount; i++)
            {
                m_ListOpenVipFrom.Add(DataIn.GetByte());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOpenVipFrom();
        }
    }
}
