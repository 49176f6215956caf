using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The festival's free gifts the player can still take, by gift index.
    /// </summary>
    public class FestivalFreeGiftInfo : FestivalActivityInfo
    {
        public List<byte> m_FreeGiftIndex = new List<byte>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_FreeGiftIndex.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                m_FreeGiftIndex.Add(DataIn.GetByte());
            }
        }
    }
}
