/*
 * Decodes the player's changed pet into a PlayerPet record.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The player's own pet changed.
    /// </summary>
    public class GameMsg_S2C_SyncSelfPetChangedInfo : GameMsgBase
    {
        public PlayerPet m_PlayerPet = new PlayerPet();

        public GameMsg_S2C_SyncSelfPetChangedInfo()
            : base((int)GameMsgType.MSG_S2C_SyncSelfPetChangedInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // PlayerPet reads the whole body, filling the object created with the message in place
            // rather than replacing it.
            m_PlayerPet.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncSelfPetChangedInfo();
        }
    }
}
