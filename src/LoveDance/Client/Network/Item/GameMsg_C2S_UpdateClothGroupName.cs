/*
 * Renames a saved outfit by writing the outfit's byte id and then the new name through
 * PutPerfixString. This matches the order in which ClothGroupInfo reads its id and name.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    public class GameMsg_C2S_UpdateClothGroupName : GameMsgBase
    {
        public byte m_nUpdateGroup = 0;
        public string m_strNewName = string.Empty;

        public GameMsg_C2S_UpdateClothGroupName()
            : base((int)GameMsgType.MSG_C2S_UpdateClothGroupName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nUpdateGroup);
            DataOut.PutPerfixString(m_strNewName);

            return true;
        }
    }
}
