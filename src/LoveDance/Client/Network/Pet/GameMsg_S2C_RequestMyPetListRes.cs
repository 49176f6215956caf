using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// A page (m_nCurPage, from 0) of the role's pets. m_nPetCount and m_nGridCount are the numbers
    /// of pets and of pet places, m_nCanUnlockGrid whether another place can be bought,
    /// m_nEmptyCount the empty places on the page.
    /// </summary>
    public class GameMsg_S2C_RequestMyPetListRes : GameMsgBase
    {
        public ushort m_nPetCount = 0;
        public ushort m_nGridCount = 0;
        public bool m_nCanUnlockGrid = false;
        public ushort m_nCurPage = 0;
        public ushort m_nEmptyCount = 0;
        public List<PetBaseInfo> m_ListPetInfo = new List<PetBaseInfo>();

        public GameMsg_S2C_RequestMyPetListRes()
            : base((int)GameMsgType.MSG_S2C_RequestMyPetListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPetCount = DataIn.GetUShort();
            m_nGridCount = DataIn.GetUShort();
            m_nCanUnlockGrid = DataIn.GetBool();
            m_nCurPage = DataIn.GetUShort();
            m_nEmptyCount = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PetBaseInfo item = new PetBaseInfo();
                item.doDecode(DataIn);
                m_ListPetInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMyPetListRes();
        }
    }
}
