/*
 * Asks the server for the library pet types of a role.
 */
namespace LoveDance.Client.Network.Pet
{
    public class GameMsg_C2S_GetPetLibraryTypeList : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_GetPetLibraryTypeList()
            : base((int)GameMsgType.MSG_C2S_GetPetLibraryTypeList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // This is the whole body: four bytes of role ID.
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}
