namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// m_nErrorType 0: the challenge starts in this room, with the key the result is checked with and
    /// the stage data.
    /// </summary>
    public class GameMsg_S2C_RequestStartChallengeRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public ChallengeRoomInfo m_RoomInfo = new ChallengeRoomInfo();
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage = new byte[0];

        public GameMsg_S2C_RequestStartChallengeRes()
            : base((int)GameMsgType.MSG_S2C_RequestStartChallengeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_RoomInfo.doDecode(DataIn);
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetBytes(DataIn.GetUShort());

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestStartChallengeRes();
        }
    }
}
