// Stand-in of the game server: the guides' requests, decoded as the client's doEncode writes them.
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A function guide finished (GameMsg_C2S_RequestGuideFinish): its type.
    /// </summary>
    public class GameMsg_C2S_GuideType : GameMsgBase
    {
        public uint m_nGuideType;

        public GameMsg_C2S_GuideType()
            : base((int)GameMsgType.MSG_C2S_RequestGuideFinish)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGuideType = DataIn.GetUInt();
            return true;
        }
    }
}
