/*
 * Reports a taken encounter photo. doDecode reads m_PhotoIndex as one signed four-byte int and
 * always returns true, and CreateMsg returns an undecoded instance.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Encounter
{
    /// <summary>
    /// The encounter photo m_PhotoIndex was taken.
    /// </summary>
    public class GameMsg_S2C_SendEncounterTakePhotoSuc : GameMsgBase
    {
        public int m_PhotoIndex = 0;

        public GameMsg_S2C_SendEncounterTakePhotoSuc()
            : base((int)GameMsgType.MSG_S2C_SendEncounterTakePhotoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PhotoIndex = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendEncounterTakePhotoSuc();
        }
    }
}
