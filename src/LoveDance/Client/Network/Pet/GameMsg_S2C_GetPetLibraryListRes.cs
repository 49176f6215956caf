/*
 * Decodes the pet library as a counted list of PetBaseInfo records.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The pets of the library, one per pet type.
    /// </summary>
    public class GameMsg_S2C_GetPetLibraryListRes : GameMsgBase
    {
        public List<PetBaseInfo> m_listPet = new List<PetBaseInfo>();

        public GameMsg_S2C_GetPetLibraryListRes()
            : base((int)GameMsgType.MSG_S2C_Pet_GetPetLibraryRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each record reads its own bytes from DataIn, so its layout decides where the next
            // record starts; records are appended to the list, which is not cleared first.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                PetBaseInfo item = new PetBaseInfo();
                item.doDecode(DataIn);
                m_listPet.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetPetLibraryListRes();
        }
    }
}
