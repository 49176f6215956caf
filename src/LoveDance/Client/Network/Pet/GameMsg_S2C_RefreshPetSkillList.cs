/*
 * Decodes a refreshed pet skill list.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_S2C_RefreshPetSkillList : GameMsgBase
    {
        /// <summary>
        /// Created with the message and filled in place; PetSkillListInfo reads the whole body
        /// itself.
        /// </summary>
        public PetSkillListInfo m_nPetSkillInfo = new PetSkillListInfo();

        public GameMsg_S2C_RefreshPetSkillList()
            : base((int)GameMsgType.MSG_S2C_RefreshPetSkillList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPetSkillInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPetSkillList();
        }
    }
}
