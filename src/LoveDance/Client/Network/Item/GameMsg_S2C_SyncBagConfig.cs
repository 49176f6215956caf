using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// The bag settings: badge and storage capacity, the bag's description, and the cost (currency type, 0 copper coins, and amount) of enlarging the storage.
    /// </summary>
    public class GameMsg_S2C_SyncBagConfig : GameMsgBase
    {
        public int m_BadgeCapacity = 0;
        public int m_StorageCapacity = 0;
        public string mBagDescribe = string.Empty;
        public int mAddStorageCapacityCurrencyType = 0;
        public int mAddStorageCapacityCurrencyValue = 0;

        public GameMsg_S2C_SyncBagConfig()
            : base((int)GameMsgType.MSG_S2C_SyncBagConfig)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BadgeCapacity = DataIn.GetInt();
            m_StorageCapacity = DataIn.GetInt();
            mBagDescribe = DataIn.GetPerfixString();
            mAddStorageCapacityCurrencyType = DataIn.GetInt();
            mAddStorageCapacityCurrencyValue = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncBagConfig();
        }
    }
}
