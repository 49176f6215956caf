using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Mall
{
    /// <summary>
    /// The goods the mall recommends to the role ("MallDataMgr" of the role data: a ushort count
    /// and the goods' item ids).
    /// </summary>
    public static class CMallCommendData
    {
        private static readonly List<uint> s_CommendGoods = new List<uint>();

        public static List<uint> CommendGoods
        {
            get { return s_CommendGoods; }
        }

        public static void SerializeData(NetReadBuffer dataIn)
        {
            s_CommendGoods.Clear();
            if (dataIn == null)
            {
                return;
            }
            ushort count = dataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                s_CommendGoods.Add(dataIn.GetUInt());
            }
        }

        public static void DestroyData()
        {
            s_CommendGoods.Clear();
        }
    }
}
