namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The pet of another role changed; m_PlayerPet is null when it carries none. m_nSceneID is the
    /// PlayerStyleType of the scene the role is in.
    /// </summary>
    public class GameMsg_S2C_SyncPetChangedInfo : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public bool m_hasPet = false;
        public PlayerPet m_PlayerPet = null;
        public byte m_nSceneID = 0;

        public GameMsg_S2C_SyncPetChangedInfo()
            : base((int)GameMsgType.MSG_S2C_SyncPetChangedInfo)
        {
        }

        /// <summary>
        /// The pet follows only when m_hasPet is set.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_hasPet = DataIn.GetBool();
            if (m_hasPet)
            {
                m_PlayerPet = new PlayerPet();
                m_PlayerPet.doDecode(DataIn);
            }
            m_nSceneID = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPetChangedInfo();
        }
    }
}
