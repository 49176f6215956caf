namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to buying another pet place: 0 on success, 1 at the most places, 2 short of
    /// money; m_nGridCount is the role's number of places now.
    /// </summary>
    public class GameMsg_S2C_RequestUnlockPetGridRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public ushort m_nGridCount = 0;

        public GameMsg_S2C_RequestUnlockPetGridRes()
            : base((int)GameMsgType.MSG_S2C_RequestUnlockPetGridRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nGridCount = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUnlockPetGridRes();
        }
    }
}
