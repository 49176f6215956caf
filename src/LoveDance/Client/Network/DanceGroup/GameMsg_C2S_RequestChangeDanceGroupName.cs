/*
 * Client request to rename the dance group. doEncode writes m_strNewName as one string, sent empty
 * if never set.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_RequestChangeDanceGroupName : GameMsgBase
    {
        public string m_strNewName = string.Empty;

        public GameMsg_C2S_RequestChangeDanceGroupName()
            : base((int)GameMsgType.MSG_C2S_RequestChangeDanceGroupName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strNewName);

            return true;
        }
    }
}
