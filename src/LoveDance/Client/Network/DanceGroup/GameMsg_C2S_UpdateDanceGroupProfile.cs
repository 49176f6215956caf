/*
 * Client request carrying new group profile text; doEncode writes m_strProfile with
 * PutPerfixString and always returns true.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_UpdateDanceGroupProfile : GameMsgBase
    {
        public string m_strProfile = string.Empty;

        public GameMsg_C2S_UpdateDanceGroupProfile()
            : base((int)GameMsgType.MSG_C2S_UpdateDanceGroupProfile)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strProfile);

            return true;
        }
    }
}
