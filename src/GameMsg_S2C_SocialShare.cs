using LoveDance.Client.Network;

/// <summary>
/// The server's word on a share: m_strTip is the text to show.
/// </summary>
public class GameMsg_S2C_SocialShare : GameMsgBase
{
    public string m_strTip = string.Empty;

    public GameMsg_S2C_SocialShare()
        : base((int)GameMsgType.MSG_S2C_SocialShare)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_strTip = DataIn.GetPerfixString();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SocialShare();
    }
}
