using LoveDance.Client.Network;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// A guest of the ceremony was set as a rookie or no longer is; the guest's look comes with it.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyRookie : GameMsgBase
    {
        public uint m_nRoleId = 0;
        public bool m_bIsRookie = false;
        public CeremonyPlayerShowInfo m_PlayerInfo = new CeremonyPlayerShowInfo();

        public GameMsg_S2C_SyncCeremonyRookie()
            : base((int)GameMsgType.MSG_S2C_SyncCeremonyRookie)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_bIsRookie = DataIn.GetBool();
            m_PlayerInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyRookie();
        }
    }
}
