namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// m_nError 0 lets the role into the challenge; otherwise the tip "Challenge_EnterRes_<n>"
    /// shows m_nOpenTime (seconds since 1970), when it opens.
    /// </summary>
    public class GameMsg_S2C_RequestEnterChallengeRes : GameMsgBase
    {
        public byte m_nError = 0;
        public uint m_nOpenTime = 0;

        public GameMsg_S2C_RequestEnterChallengeRes()
            : base((int)GameMsgType.MSG_S2C_RequestEnterChallengeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            m_nOpenTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestEnterChallengeRes();
        }
    }
}
