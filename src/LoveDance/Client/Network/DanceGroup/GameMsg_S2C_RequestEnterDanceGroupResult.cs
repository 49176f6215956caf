namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The answer to applying to a group: 0 on success, else why not; m_nApplyCDTime is the seconds
    /// before the role may apply again, 0 when it may now.
    /// </summary>
    public class GameMsg_S2C_RequestEnterDanceGroupResult : GameMsgBase
    {
        public byte m_nResult = 0;
        public uint m_nApplyCDTime = 0;

        public GameMsg_S2C_RequestEnterDanceGroupResult()
            : base((int)GameMsgType.MSG_S2C_RequestEnterDanceGroupResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_nApplyCDTime = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestEnterDanceGroupResult();
        }
    }
}
