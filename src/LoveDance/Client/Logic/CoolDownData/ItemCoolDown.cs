using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.CoolDownData
{
    /// <summary>
    /// The cooldown of one group of items (CItemInfo.m_nCoolDownTag): seconds until they can be
    /// used again.
    /// </summary>
    public class ItemCoolDown
    {
        public ushort m_nCoolDownTag = 0;
        public int m_nCoolDownTime = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nCoolDownTag = DataIn.GetUShort();
            m_nCoolDownTime = DataIn.GetInt();
        }
    }
}
