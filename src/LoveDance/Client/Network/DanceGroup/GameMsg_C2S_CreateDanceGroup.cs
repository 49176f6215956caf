/*
 * Client request to create a dance group. It writes the name string, the logo as a ushort and the
 * intro string, in that order; unset strings are sent empty.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_CreateDanceGroup : GameMsgBase
    {
        public string m_strGroupName = string.Empty;
        public ushort m_nGroupLogo = 0;
        public string m_GroupIntro = string.Empty;

        public GameMsg_C2S_CreateDanceGroup()
            : base((int)GameMsgType.MSG_C2S_CreateDanceGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strGroupName);
            DataOut.PutUShort(m_nGroupLogo);
            DataOut.PutPerfixString(m_GroupIntro);

            return true;
        }
    }
}
