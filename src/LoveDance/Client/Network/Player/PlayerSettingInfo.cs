using System.Collections.Generic;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The settings the server keeps for the role: value by GameSettingType (0 off).
    /// </summary>
    public class PlayerSettingInfo
    {
        public Dictionary<byte, byte> m_SomePlayerSetting = new Dictionary<byte, byte>();

        /// <summary>
        /// A count, then each setting type and its value.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_SomePlayerSetting.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                byte setType = DataIn.GetByte();
                m_SomePlayerSetting[setType] = DataIn.GetByte();
            }
        }
    }
}
