/*
 * Decodes a successful luck draw: one byte giving the free draws left, then a counted list of
 * RewardItem records.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Item;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// The prizes of a draw (one, or ten) and the free draws left.
    /// </summary>
    public class GameMsg_S2C_DoLuckDrawSuc : GameMsgBase
    {
        public byte m_FreeChance = 0;
        public List<RewardItem> m_listRewardItems = new List<RewardItem>();

        public GameMsg_S2C_DoLuckDrawSuc()
            : base((int)GameMsgType.MSG_S2C_DoLuckDrawSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FreeChance = DataIn.GetByte();
            // Clearing first makes a reused instance show only this draw's prizes.
            m_listRewardItems.Clear();
            // The count sets how many RewardItem records follow. A single draw and a ten-draw
            // differ only in this number.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItem item = new RewardItem();
                item.doDecode(DataIn);
                m_listRewardItems.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DoLuckDrawSuc();
        }
    }
}
