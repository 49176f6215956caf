/*
 * Client request for an amuse match. doEncode writes the create flag, the room name, the title ID
 * and the scene ID in that fixed order, and the reading side must follow the same order.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_AmuseApplyMatch : GameMsgBase
    {
        public bool m_bCreate = false;
        public string m_strRoomName = string.Empty;
        public int m_intTitleID = 0;
        public int m_intSceneID = 0;

        public GameMsg_C2S_AmuseApplyMatch()
            : base((int)GameMsgType.MSG_C2S_AmuseApplyMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bCreate);
            DataOut.PutPerfixString(m_strRoomName);
            DataOut.PutInt(m_intTitleID);
            DataOut.PutInt(m_intSceneID);

            return true;
        }
    }
}
