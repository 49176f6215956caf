using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The answer to renaming a pet: error 0 (eChangePetNameError.Success) and its new name, else the tips key "Pet_Infomation_ChangeNameRes_" and the number.
    /// </summary>
    public class GameMsg_S2C_RequestChangePetNameRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public uint m_nChangeNamePetID = 0;
        public string m_strNewPetName = string.Empty;

        public GameMsg_S2C_RequestChangePetNameRes()
            : base((int)GameMsgType.MSG_S2C_RequestChangePetNameRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nChangeNamePetID = DataIn.GetUInt();
            m_strNewPetName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChangePetNameRes();
        }
    }
}
