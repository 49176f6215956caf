using LoveDance.Client.Network;

/// <summary>
/// Tells where the player is now (0: the world, 2: a room), for whom the server sends its news.
/// </summary>
public class GameMsg_C2S_EnterZone : GameMsgBase
{
    public byte m_nLocation = 0;

    public GameMsg_C2S_EnterZone()
        : base((int)GameMsgType.MSG_C2S_EnterZone)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutByte(m_nLocation);

        return true;
    }
}
