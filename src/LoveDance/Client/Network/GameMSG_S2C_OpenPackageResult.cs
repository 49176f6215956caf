/*
 * Decodes a package-opening result: a uint item type id, an int count, an int money amount, then a
 * ushort count and that many RewardItemElem records read from the buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_Count packages of item m_typeID were opened, giving these diamonds and items.
    /// </summary>
    public class GameMSG_S2C_OpenPackageResult : GameMsgBase
    {
        public uint m_typeID = 0;
        public int m_Count = 0;
        public int m_Money = 0;
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

        public GameMSG_S2C_OpenPackageResult()
            : base((int)GameMsgType.MSG_S2C_OpenPackageResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_typeID = DataIn.GetUInt();
            m_Count = DataIn.GetInt();
            // Unlike GameMSG_S2C_OpenBoxResult, an int money field sits between the count and the
            // item list, so that reader can't stand in for this one.
            m_Money = DataIn.GetInt();
            m_ItemList.Clear();
            // A list count of 0 leaves m_ItemList empty while m_Money keeps its decoded value.
            ushort itemListCount = DataIn.GetUShort();
            for (int i = 0; i < itemListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ItemList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenPackageResult();
        }
    }
}
