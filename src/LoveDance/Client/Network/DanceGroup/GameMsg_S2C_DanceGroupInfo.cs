namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The player's dance group; m_ClickPlace echoes where the request came from (1: the personal
    /// board, else a ClickPositionType). MyDanceGroupData, still to be written, reads the group from
    /// it: its fields come with that class.
    /// </summary>
    public class GameMsg_S2C_DanceGroupInfo : GameMsgBase
    {
        public int m_ClickPlace = 0;

        public GameMsg_S2C_DanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_DanceGroupInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ClickPlace = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupInfo();
        }
    }
}
