/*
 * Sends the chosen outfit's id as one byte, the same byte-sized id that ClothGroupInfo decodes
 * into m_nGroupID.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    public class GameMsg_C2S_SelectClothGroup : GameMsgBase
    {
        public byte m_nSelectGroup = 0;

        public GameMsg_C2S_SelectClothGroup()
            : base((int)GameMsgType.MSG_C2S_SelectClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nSelectGroup);

            return true;
        }
    }
}
