/*
 * Decodes a dancer's pet emotion from a role ID and one emotion byte.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// m_nPetEmotionType is a PetDanceEmotion of the pet of the dancer m_nRoleID.
    /// </summary>
    public class GameMsg_S2C_SyncPetDanceEmotion : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public byte m_nPetEmotionType = 0;

        public GameMsg_S2C_SyncPetDanceEmotion()
            : base((int)GameMsgType.MSG_S2C_SyncPetDanceEmotion)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Five bytes in all: the four-byte role ID first, then the emotion type.
            m_nRoleID = DataIn.GetUInt();
            m_nPetEmotionType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPetDanceEmotion();
        }
    }
}
