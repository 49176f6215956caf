/*
 * Decodes the server's answer to a pet upgrade request.
 */
namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to upgrading the pet m_nUpgradePetID (error 0: done): the pet as it now is and the price and chance of the next upgrade.
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public uint m_nUpgradePetID = 0;
        public PetBaseInfo m_NewPetInfo = new PetBaseInfo();
        public uint m_nUpgradeItemID = 0;
        public ushort m_nUpgradeItemCount = 0;
        public uint m_nUpgradeMagicID = 0;
        public ushort m_nUpgradeMagicCount = 0;
        public byte m_nUpgradeMoneyType = 0;
        public uint m_nUpgradeMoneyCount = 0;
        public ushort m_nUpgradeSucRate = 0;

        public GameMsg_S2C_RequestUpgradeRes()
            : base((int)GameMsgType.MSG_S2C_RequestUpgradeRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nUpgradePetID = DataIn.GetUInt();
            // PetBaseInfo must consume exactly its own bytes, because every later field is read
            // right after it.
            m_NewPetInfo.doDecode(DataIn);
            // After the pet record come 4 + 2 + 4 + 2 + 1 + 4 + 2 = 19 bytes; with the leading
            // error byte and pet ID, the fixed part is 24 bytes plus the record.
            m_nUpgradeItemID = DataIn.GetUInt();
            m_nUpgradeItemCount = DataIn.GetUShort();
            m_nUpgradeMagicID = DataIn.GetUInt();
            m_nUpgradeMagicCount = DataIn.GetUShort();
            m_nUpgradeMoneyType = DataIn.GetByte();
            m_nUpgradeMoneyCount = DataIn.GetUInt();
            m_nUpgradeSucRate = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeRes();
        }
    }
}
