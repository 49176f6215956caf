namespace LoveDance.Client.Network
{
    /// <summary>
    /// The announcements the client holds are current; the body is empty (ActivityControl.OnGetOldAnnounce
    /// reads nothing of it).
    /// </summary>
    public class GameMsg_S2C_AnnoucementUpdated : GameMsgBase
    {
        public GameMsg_S2C_AnnoucementUpdated()
            : base((int)GameMsgType.MSG_S2C_AnnoucementUpdated)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AnnoucementUpdated();
        }
    }
}
