using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Encounter
{
    /// <summary>
    /// The encounter match found a room; m_RoomInfo is the room the role is put in.
    /// </summary>
    public class GameMsg_S2C_RequestEncounterMatchSuc : GameMsgBase
    {
        public EncounterRoomWholeInfo m_RoomInfo = new EncounterRoomWholeInfo();

        public GameMsg_S2C_RequestEncounterMatchSuc()
            : base((int)GameMsgType.MSG_S2C_RequestEncounterMatchSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestEncounterMatchSuc();
        }
    }
}
